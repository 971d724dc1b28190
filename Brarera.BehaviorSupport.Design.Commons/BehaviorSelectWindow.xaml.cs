/*
 * Dialog that lists behavior types for the user to pick one. The caller opens it with ShowDialog
 * and, when OK has set DialogResult to true, reads SelectedBehaviorType.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Brarera.BehaviorSupport.Design.Commons
{
    /// <summary>
    /// BehaviorSelectWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class BehaviorSelectWindow : Window
    {
        public BehaviorSelectWindow(IEnumerable<Type> behaviors)
        {
            InitializeComponent();

            this.listBoxBehaviors.ItemsSource = behaviors;
        }

        public Type SelectedBehaviorType
        {
            get 
            {
                // Gives null when nothing is selected, and the caller then adds nothing.
                return this.listBoxBehaviors.SelectedItem as Type;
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
