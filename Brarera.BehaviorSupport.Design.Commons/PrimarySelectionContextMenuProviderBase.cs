/*
 * Base context menu for the designer's primary selection with two entries, Add Behavior... and Add
 * Action.... Each handler lists referenced types that derive from a base type given to the
 * constructor and that have a parameterless constructor. It then shows a selection dialog, builds
 * the chosen instance through TypeBuilder and adds it to the selection's Interaction Behaviors or
 * Triggers collection in one edit scope. For Add Action, the trigger and action are created
 * together, with the action already placed in the trigger's Actions collection.
 */
using System;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using System.Windows;

namespace Brarera.BehaviorSupport.Design.Commons
{
    public abstract class PrimarySelectionContextMenuProviderBase : PrimarySelectionContextMenuProvider
    {
        private Type behaviorType;
        private Type triggerType;
        private Type actionType;

        public PrimarySelectionContextMenuProviderBase(Type behaviorType, Type triggerType, Type actionType)
        {
            this.behaviorType = behaviorType;
            this.triggerType = triggerType;
            this.actionType = actionType;

            InitializeMenu();
        }

        private void InitializeMenu()
        {
            var addBehavior = new MenuAction("Add Behavior...");
            addBehavior.Execute += new EventHandler<MenuActionEventArgs>(addBehavior_Execute);
            this.Items.Add(addBehavior);

            var addActionItem = new MenuAction("Add Action...");
            addActionItem.Execute += new EventHandler<MenuActionEventArgs>(addAction_Execute);
            this.Items.Add(addActionItem);
        }

        private void addAction_Execute(object sender, MenuActionEventArgs e)
        {
            // AssemblyReferences is read from the editing context on each click, so the lists
            // reflect the references present when the menu entry runs.
            var resolver = new AssemblyReferencesTypeResolver(e.Context.Items.GetValue<Microsoft.Windows.Design.AssemblyReferences>());
            var primarySelection = e.Selection.PrimarySelection;

            if (primarySelection == null)
            {
                return;
            }

            var window = new ActionSelectWindow(resolver.ResolveInheritTypes(this.triggerType), resolver.ResolveInheritTypes(this.actionType));
            // ShowDialog returns a nullable bool, and a null result is treated like Cancel.
            if (window.ShowDialog() ?? false)
            {
                var selectedTypes = window.SelectedTriggerAndAction;
                if (selectedTypes == null)
                {
                    return;
                }

                var triggerAndAction = TypeBuilder.CreateTriggerAction(selectedTypes.Item1, selectedTypes.Item2);

                if (triggerAndAction == null)
                {
                    return;
                }

                // Leaving the using block without Complete, as on the early return below, disposes
                // the scope and discards the edit.
                using (var scope = primarySelection.BeginEdit())
                {
                    var triggerCollection = primarySelection.Properties[Identifiers.TriggersProperty].Collection;

                    if (triggerCollection == null)
                    {
                        MessageBox.Show("I can't get Interacton.Triggers property.");
                        return;
                    }

                    // The trigger already holds its action, so this single Add puts both into the
                    // selection's triggers.
                    triggerCollection.Add(triggerAndAction);
                    scope.Complete();
                }
            }
        }

        private void addBehavior_Execute(object sender, MenuActionEventArgs e)
        {
            var resolver = new AssemblyReferencesTypeResolver(e.Context.Items.GetValue<Microsoft.Windows.Design.AssemblyReferences>());
            var primarySelection = e.Selection.PrimarySelection;

            if (primarySelection == null)
            {
                return;
            }

            var window = new BehaviorSelectWindow(resolver.ResolveInheritTypes(this.behaviorType));
            if (window.ShowDialog() ?? false)
            {
                var selectedType = window.SelectedBehaviorType;
                if (selectedType == null)
                {
                    return;
                }

                var behavior = TypeBuilder.CreateBehavior(selectedType);
                using (var scope = primarySelection.BeginEdit())
                {
                    var behaviorCollection = primarySelection.Properties[Identifiers.BehaviorsProperty].Collection;

                    if (behaviorCollection == null)
                    {
                        MessageBox.Show("I can't get Interacton.Behaviors property.");
                        return;
                    }

                    behaviorCollection.Add(behavior);
                    // Complete commits the added behavior before the scope is disposed.
                    scope.Complete();
                }
            }
        }
    }
}
