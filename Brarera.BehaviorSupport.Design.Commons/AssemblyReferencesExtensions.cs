/*
 * Narrows what AssemblyReferences.GetTypes returns for a base type to non-generic, non-abstract
 * types with a public parameterless constructor, so TypeBuilder can instantiate each result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Windows.Design;

namespace Brarera.BehaviorSupport.Design.Commons
{
    public static class AssemblyReferencesExtensions
    {
        public static IEnumerable<Type> GetTypesHasDefaultConstructor(this AssemblyReferences self, Type targetBaseType)
        {
            return self.GetTypes(targetBaseType)
                .Where(type => !type.IsGenericType)
                .Where(type => !type.IsAbstract)
                .Where(type => type.GetConstructor(Type.EmptyTypes) != null);
        }
    }
}
