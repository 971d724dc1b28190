/*
 * Dialog that lets the user pick a trigger type and an action type. The constructor fills a combo
 * box with the trigger types and a list box with the action types, and preselects the trigger
 * whose full name equals TypeNames.EventTrigger. After ShowDialog returns true, the caller reads
 * SelectedTriggerAndAction, which pairs the two choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Brarera.BehaviorSupport.Design.Commons
{
    /// <summary>
    /// ActionSelectWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ActionSelectWindow : Window
    {
        public ActionSelectWindow(IEnumerable<Type> triggerTypes, IEnumerable<Type> actionTypes)
        {
            InitializeComponent();

            this.comboBoxTriggers.ItemsSource = triggerTypes;
            // FirstOrDefault gives null when no trigger type matches, so the combo box then starts
            // with nothing selected.
            this.comboBoxTriggers.SelectedItem = triggerTypes.Where(t => t.FullName == TypeNames.EventTrigger).FirstOrDefault();

            this.listBoxActions.ItemsSource = actionTypes;
        }

        public Tuple<Type, Type> SelectedTriggerAndAction
        {
            get
            {
                var triggerType = this.comboBoxTriggers.SelectedItem as Type;
                var actionType = this.listBoxActions.SelectedItem as Type;

                // If either list has no selection, the result is null rather than a half-filled
                // pair.
                if (triggerType == null || actionType == null)
                {
                    return null;
                }

                return new Tuple<Type, Type>(triggerType, actionType);
            }
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
