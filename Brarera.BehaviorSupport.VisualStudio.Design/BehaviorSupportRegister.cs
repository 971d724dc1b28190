/*
 * Registers design-time metadata for the WPF designer: the assembly-level ProvideMetadata
 * attribute names this class, whose attribute table attaches the behavior context menu feature and
 * a custom event-name editor.
 */
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.PropertyEditing;
using Brarera.BehaviorSupport.Design.Commons.Editors;
using Microsoft.Windows.Design.Features;
using System.Windows;

[assembly: ProvideMetadata(typeof(Brarera.BehaviorSupport.VisualStudio.Design.BehaviorSupportRegister))]

namespace Brarera.BehaviorSupport.VisualStudio.Design
{
    class BehaviorSupportRegister : IProvideAttributeTable
    {
        public AttributeTable AttributeTable
        {
            get
            {
                // Every read of the property builds a fresh builder and table.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                builder.AddCustomAttributes(typeof(FrameworkElement), new FeatureAttribute(typeof(BehaviorPrimarySelectionContextMenuProvider)));
                // The editor is attached only to EventTrigger's EventName property.
                builder.AddCustomAttributes(typeof(System.Windows.Interactivity.EventTrigger), "EventName", PropertyValueEditor.CreateEditorAttribute(typeof(EventNamePropertyEditor)));

                return builder.CreateTable();
            }
        }
    }
}
