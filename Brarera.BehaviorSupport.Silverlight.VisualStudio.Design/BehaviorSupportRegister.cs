/*
 * Registers the context menu provider as a designer feature on FrameworkElement, through an
 * attribute table that the assembly-level ProvideMetadata attribute points the designer to.
 */
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Features;
using Brarera.BehaviorSupport.Silverlight.Design.Types;

[assembly: ProvideMetadata(typeof(Brarera.BehaviorSupport.Silverlight.VisualStudio.Design.BehaviorSupportRegister))]

namespace Brarera.BehaviorSupport.Silverlight.VisualStudio.Design
{
    internal class BehaviorSupportRegister : IProvideAttributeTable
    {
        public AttributeTable AttributeTable
        {
            get
            {
                // A fresh table is built each time the property is read.
                var builder = new AttributeTableBuilder();
                builder.AddCustomAttributes(SilverlightTypes.FrameworkElementType,
                    new FeatureAttribute(typeof(BehaviorPrimarySelectionContextMenuProvider)));
                return builder.CreateTable();
            }
        }
    }
}
