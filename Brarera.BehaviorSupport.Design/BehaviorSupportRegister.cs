/*
 * Declares a design-time feature for FrameworkElement through the assembly-level ProvideMetadata
 * attribute, which adds two entries to the designer's context menu for the primary selection. Each
 * entry opens a selection dialog modally and builds the chosen object. It then adds that object to
 * the selected item's Interaction.Behaviors or Interaction.Triggers attached collection inside one
 * edit scope. Three static identifiers name that attached-property owner and its two properties
 * for the model lookup.
 */
using System;
using Microsoft.Windows.Design.Metadata;
using System.Windows;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;
using System.Windows.Interactivity;

[assembly: ProvideMetadata(typeof(Brarera.BehaviorSupport.Design.BehaviorSupportRegister))]

namespace Brarera.BehaviorSupport.Design
{
    class BehaviorSupportRegister : IProvideAttributeTable
    {
        public AttributeTable AttributeTable
        {
            get
            {
                var builder = new AttributeTableBuilder();
                // The feature is keyed to FrameworkElement, so the menu entries are offered for
                // elements of that type.
                builder.AddCustomAttributes(typeof(FrameworkElement),
                     new FeatureAttribute(typeof(BehaviorPrimarySelectionContextMenuProvider)));
                return builder.CreateTable();
            }
        }
    }

    /// <summary>
    /// Both menu actions follow the same path: take the primary selection, show a dialog, create
    /// the object, then add it to an attached collection in one edit.
    /// </summary>
    public class BehaviorPrimarySelectionContextMenuProvider : PrimarySelectionContextMenuProvider
    {
        public BehaviorPrimarySelectionContextMenuProvider()
        {
            var addBehavior = new MenuAction("Add Behavior...");
            addBehavior.Execute += new EventHandler<MenuActionEventArgs>(addBehavior_Execute);
            this.Items.Add(addBehavior);

            var addAction = new MenuAction("Add Action...");
            addAction.Execute += new EventHandler<MenuActionEventArgs>(addAction_Execute);
            this.Items.Add(addAction);

        }

        void addAction_Execute(object sender, MenuActionEventArgs e)
        {
            var primary = e.Selection.PrimarySelection;
            
            // With nothing selected there is no model item to edit.
            if (primary == null)
            {
                return;
            }

            var window = new ActionSelectWindow();
            var res = window.ShowDialog();
            // ShowDialog returns a nullable bool, and only true, set by the OK button, goes on.
            if (res == false || res == null)
            {
                return;
            }

            var trigger = window.CreateTrigger();
            if (trigger == null)
            {
                return;
            }

            // The edits are grouped into one designer change. The return below leaves before
            // Complete, so no edit is committed.
            using (var scope = primary.BeginEdit())
            {
                // The attached collection is looked up through the model item, by identifier
                // rather than by type.
                var triggers = primary.Properties[TriggersProperty].Collection;
                if (triggers == null)
                {
                    MessageBox.Show("I can't get Interacton.Behaviors property.");
                    return;
                }
                triggers.Add(trigger);
                // Complete commits the addition as one undoable change.
                scope.Complete();
            }
        }

        void addBehavior_Execute(object sender, MenuActionEventArgs e)
        {
            var primary = e.Selection.PrimarySelection;

            if (primary == null)
            {
                return;
            }

            var window = new BehaviorSelectWindow();
            var res = window.ShowDialog();
            if (res == false || res == null)
            {
                return;
            }

            var behavior = window.CreateSelectedBehavior();
            if (behavior == null)
            {
                return;
            }

            using (var scope = primary.BeginEdit())
            {
                var behaviors = primary.Properties[BehaviorProperty].Collection;
                if (behaviors == null)
                {
                    MessageBox.Show("I can't get Interacton.Behaviors property.");
                    return;
                }
                behaviors.Add(behavior);
                scope.Complete();
            }
        }

        /// <summary>
        /// The two identifiers below are built from this one, and static field initializers run in
        /// textual order, so it must stay declared before them.
        /// </summary>
        private static TypeIdentifier InteractionType = new TypeIdentifier("System.Windows.Interactivity.Interaction");
        private static PropertyIdentifier BehaviorProperty = new PropertyIdentifier(InteractionType, "Behaviors");
        private static PropertyIdentifier TriggersProperty = new PropertyIdentifier(InteractionType, "Triggers");
    }
}
