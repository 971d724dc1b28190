// Stand-in for the Visual Studio XAML designer (Microsoft.Windows.Design), a host program that is not
// served here: the types and members that the designer extensions call. What the designer itself
// supplies is abstract.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Windows.Design
{
    public abstract class EditingContext
    {
        public abstract ContextItemManager Items { get; }
    }

    public abstract class ContextItemManager
    {
        public abstract T GetValue<T>();
    }

    /// <summary>
    /// The assemblies that the designed project references.
    /// </summary>
    public class AssemblyReferences
    {
        private readonly List<Assembly> referencedAssemblies;

        public AssemblyReferences(IEnumerable<Assembly> referencedAssemblies)
        {
            this.referencedAssemblies = referencedAssemblies.ToList();
        }

        public IEnumerable<Type> GetTypes(Type baseType)
        {
            return from assembly in this.referencedAssemblies
                   from type in GetLoadableTypes(assembly)
                   where type != baseType && baseType.IsAssignableFrom(type)
                   select type;
        }

        // A referenced assembly whose dependencies are missing still gives the types that load.
        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }
    }
}

namespace Microsoft.Windows.Design.Features
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class FeatureAttribute : Attribute
    {
        public FeatureAttribute(Type featureProviderType)
        {
            this.FeatureProviderType = featureProviderType;
        }

        public Type FeatureProviderType { get; private set; }
    }
}

namespace Microsoft.Windows.Design.Metadata
{
    /// <summary>
    /// The designer looks for this on an extension's assembly to find its attribute table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ProvideMetadataAttribute : Attribute
    {
        public ProvideMetadataAttribute(Type metadataProviderType)
        {
            this.MetadataProviderType = metadataProviderType;
        }

        public Type MetadataProviderType { get; private set; }
    }

    public interface IProvideAttributeTable
    {
        AttributeTable AttributeTable { get; }
    }

    /// <summary>
    /// Design-time attributes for types and their members (a null member stands for the type).
    /// </summary>
    public sealed class AttributeTable
    {
        internal AttributeTable(ILookup<Tuple<Type, string>, Attribute> attributes)
        {
            this.Attributes = attributes;
        }

        internal ILookup<Tuple<Type, string>, Attribute> Attributes { get; private set; }
    }

    public class AttributeTableBuilder
    {
        private readonly List<Tuple<Type, string, Attribute>> attributes = new List<Tuple<Type, string, Attribute>>();

        public void AddCustomAttributes(Type type, params Attribute[] attributes)
        {
            this.AddCustomAttributes(type, null, attributes);
        }

        public void AddCustomAttributes(Type ownerType, string memberName, params Attribute[] attributes)
        {
            this.attributes.AddRange(attributes.Select(a => Tuple.Create(ownerType, memberName, a)));
        }

        public AttributeTable CreateTable()
        {
            return new AttributeTable(this.attributes.ToLookup(a => Tuple.Create(a.Item1, a.Item2), a => a.Item3));
        }
    }

    public class TypeIdentifier
    {
        public TypeIdentifier(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    public class PropertyIdentifier
    {
        public PropertyIdentifier(TypeIdentifier declaringTypeIdentifier, string name)
        {
            this.DeclaringTypeIdentifier = declaringTypeIdentifier;
            this.Name = name;
        }

        public TypeIdentifier DeclaringTypeIdentifier { get; private set; }

        public string Name { get; private set; }
    }
}
