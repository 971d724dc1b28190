/*
 * Dialog that lists the concrete, non-generic trigger types and trigger action types found in the
 * loaded assemblies, with a parameterless constructor, and builds the chosen pair. The caller
 * shows it with ShowDialog and, only after a true result, calls CreateTrigger. The buttons just
 * set DialogResult, which closes the modal window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using TriggerBase = System.Windows.Interactivity.TriggerBase;
using EventTrigger = System.Windows.Interactivity.EventTrigger;
using TriggerAction = System.Windows.Interactivity.TriggerAction;

namespace Brarera.BehaviorSupport.Design
{
    /// <summary>
    /// ActionSelectWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ActionSelectWindow : Window
    {
        public ActionSelectWindow()
        {
            InitializeComponent();

            this.triggersComboBox.ItemsSource = TypeResolver.ResolveInheritTypes(typeof(TriggerBase));
            // Preselects the trigger type, so the user often needs to pick only an action.
            this.triggersComboBox.SelectedItem = typeof(EventTrigger);

            this.actionsListBox.ItemsSource = TypeResolver.ResolveInheritTypes(typeof(TriggerAction));
        }

        public TriggerBase CreateTrigger()
        {
            var triggerType = this.triggersComboBox.SelectedItem as Type;
            var actionType = this.actionsListBox.SelectedItem as Type;
            // Either list may have no selection, so null tells the caller nothing was chosen.
            if (triggerType == null || actionType == null)
            {
                return null;
            }

            // Both types come from lists that keep only types with a public parameterless
            // constructor.
            var trigger = (triggerType.GetConstructor(Type.EmptyTypes).Invoke(null)) as TriggerBase;
            var action = (actionType.GetConstructor(Type.EmptyTypes).Invoke(null)) as TriggerAction;
            // The action instance becomes the single action this new trigger runs.
            trigger.Actions.Add(action);
            return trigger;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
