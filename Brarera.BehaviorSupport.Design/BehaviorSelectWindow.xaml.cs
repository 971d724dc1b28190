/*
 * Dialog that lists every concrete, non-generic Behavior type with a parameterless constructor
 * found in the loaded assemblies. After ShowDialog returns true, CreateSelectedBehavior builds a
 * new instance of the chosen type, or returns null when none is selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Brarera.BehaviorSupport.Design
{
    /// <summary>
    /// BehaviorSelectWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class BehaviorSelectWindow : Window
    {
        public BehaviorSelectWindow()
        {
            InitializeComponent();

            this.behaviorsListBox.ItemsSource = TypeResolver.ResolveInheritTypes(typeof(Behavior));
        }


        public Behavior CreateSelectedBehavior()
        {
            var type = this.behaviorsListBox.SelectedItem as Type;
            if (type == null)
            {
                return null;
            }

            // Each call creates a fresh instance, so one selection can be built more than once.
            return (type.GetConstructor(Type.EmptyTypes).Invoke(null)) as Behavior;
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
