/*
 * User control that edits an event-name property through a combo box whose Text is bound to the
 * PropertyValue's Value. On each data context change it moves its PropertyChanged handler from the
 * old value's owning model item to the new one. It also refills the list. When SourceName or
 * SourceObject is set on that item, the list is emptied; otherwise it shows the events of the
 * item's parent. A change to either property refreshes the list again.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Brarera.BehaviorSupport.Design.Commons.Editors
{
    /// <summary>
    /// EventNamePropertyEditorView.xaml の相互作用ロジック
    /// </summary>
    public partial class EventNamePropertyEditorView : UserControl
    {
        public EventNamePropertyEditorView()
        {
            InitializeComponent();
            this.SetBinding();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldPropertyValue = e.OldValue as Microsoft.Windows.Design.PropertyEditing.PropertyValue;
            if (oldPropertyValue != null)
            {
                // Unsubscribing from the previous owner stops its changes from refreshing a view
                // that no longer edits it.
                var targetModelItem = oldPropertyValue.ParentProperty.ModelProperties.First().Parent;
                targetModelItem.PropertyChanged -= this.eventTriggerModel_PropertyChanged;
            }

            var propertyValue = e.NewValue as Microsoft.Windows.Design.PropertyEditing.PropertyValue;
            if (propertyValue == null)
            {
                return;
            }

            var modelItem = propertyValue.ParentProperty.ModelProperties.First().Parent;

            modelItem.PropertyChanged += this.eventTriggerModel_PropertyChanged;

            this.RefreshEventNames(propertyValue);

            comboBoxEventNames.Text = propertyValue.StringValue;
        }

        private void RefreshEventNames(Microsoft.Windows.Design.PropertyEditing.PropertyValue propertyValue)
        {
            if (propertyValue == null)
            {
                return;
            }

            var modelProperty = propertyValue.ParentProperty.ModelProperties.First();
            var modelItem = modelProperty.Parent;

            if (modelItem.Properties["SourceName"].IsSet
                || modelItem.Properties["SourceObject"].IsSet)
            {
                // Text is unbound while ItemsSource is reset to null and then bound to Value
                // again, so the reset happens with no binding attached.
                this.ClearBinding();
                this.comboBoxEventNames.ItemsSource = null;
                this.SetBinding();
            }
            else
            {
                var item = modelItem.Parent;
                // Select is lazy, so the event names are read from the parent item only when the
                // combo box enumerates them.
                this.comboBoxEventNames.ItemsSource = item.Events.Select(evt => evt.Name);
            }
        }

        private void eventTriggerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "SourceObject" && e.PropertyName != "SourceName")
            {
                return;
            }

            this.RefreshEventNames(this.DataContext as Microsoft.Windows.Design.PropertyEditing.PropertyValue);
        }

        private void SetBinding()
        {
            var binding = new Binding("Value");
            comboBoxEventNames.SetBinding(ComboBox.TextProperty, binding);
        }

        private void ClearBinding()
        {
            BindingOperations.ClearAllBindings(this.comboBoxEventNames);
        }
    }
}
