using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Interactivity;

namespace Brarera.BehaviorSupport.Design
{
    /// <summary>
    /// Finds the types the dialogs offer and can create by reflection.
    /// </summary>
    public static class TypeResolver
    {
        public static IEnumerable<Type> ResolveInheritTypes(Type targetBaseType)
        {
            // The query is lazy. It scans every assembly in the current AppDomain each time it is
            // enumerated, and keeps concrete, non-generic types with a public parameterless
            // constructor. Types that cannot load are skipped.
            return from assm in AppDomain.CurrentDomain.GetAssemblies()
                   from type in GetLoadableTypes(assm)
                   where targetBaseType.IsAssignableFrom(type)
                   where !type.IsGenericType
                   where !type.IsAbstract
                   where type.GetConstructor(Type.EmptyTypes) != null
                   select type;
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assm)
        {
            try
            {
                return assm.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
