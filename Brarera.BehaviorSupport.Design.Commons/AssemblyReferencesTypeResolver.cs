/*
 * Wraps a designer AssemblyReferences so callers can list the referenced concrete types that
 * derive from a given base type and have a parameterless constructor.
 */
using System;
using System.Collections.Generic;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;

namespace Brarera.BehaviorSupport.Design.Commons
{
    public class AssemblyReferencesTypeResolver
    {
        private Microsoft.Windows.Design.AssemblyReferences assemblyReferences;
        public AssemblyReferencesTypeResolver(Microsoft.Windows.Design.AssemblyReferences assemblyReferences)
        {
            // Rejecting null here keeps ResolveInheritTypes from failing later on an empty field.
            if (assemblyReferences == null)
            {
                throw new ArgumentNullException("assemblyReferences");
            }
            this.assemblyReferences = assemblyReferences;
        }

        public IEnumerable<Type> ResolveInheritTypes(Type type)
        {
            return this.assemblyReferences.GetTypesHasDefaultConstructor(type);
        }
    }
}
