// Stand-in for the Visual Studio XAML designer (Microsoft.Windows.Design): its editing model, context
// menus and property editors, as far as the designer extensions call them. The designer supplies what
// is abstract.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;

namespace Microsoft.Windows.Design.Model
{
    public abstract class ModelItem : INotifyPropertyChanged
    {
        public abstract event PropertyChangedEventHandler PropertyChanged;

        public abstract ModelPropertyCollection Properties { get; }

        public abstract ModelItem Parent { get; }

        public abstract IEnumerable<ModelEvent> Events { get; }

        public abstract ModelEditingScope BeginEdit();
    }

    public abstract class ModelPropertyCollection
    {
        public abstract ModelProperty this[PropertyIdentifier propertyIdentifier] { get; }

        public abstract ModelProperty this[string propertyName] { get; }
    }

    public abstract class ModelProperty
    {
        public abstract ModelItemCollection Collection { get; }

        public abstract bool IsSet { get; }

        public abstract ModelItem Parent { get; }
    }

    public abstract class ModelItemCollection
    {
        public abstract ModelItem Add(object value);
    }

    public abstract class ModelEvent
    {
        public abstract string Name { get; }
    }

    /// <summary>
    /// One undoable change: what is done in it stays only if Complete is called before Dispose.
    /// </summary>
    public abstract class ModelEditingScope : IDisposable
    {
        public abstract void Complete();

        public abstract void Dispose();
    }
}

namespace Microsoft.Windows.Design.Interaction
{
    public class MenuActionEventArgs : EventArgs
    {
        public MenuActionEventArgs(EditingContext context, Selection selection)
        {
            this.Context = context;
            this.Selection = selection;
        }

        public EditingContext Context { get; private set; }

        public Selection Selection { get; private set; }
    }

    public class Selection
    {
        public Selection(ModelItem primarySelection)
        {
            this.PrimarySelection = primarySelection;
        }

        public ModelItem PrimarySelection { get; private set; }
    }

    /// <summary>
    /// A context-menu item; the designer raises Execute when it is chosen.
    /// </summary>
    public class MenuAction
    {
        public MenuAction(string displayName)
        {
            this.DisplayName = displayName;
        }

        public string DisplayName { get; private set; }

#pragma warning disable 67 // raised by the designer
        public event EventHandler<MenuActionEventArgs> Execute;
#pragma warning restore 67
    }

    /// <summary>
    /// The context menu that the designer shows for the selected element.
    /// </summary>
    public abstract class PrimarySelectionContextMenuProvider
    {
        private readonly Collection<MenuAction> items = new Collection<MenuAction>();

        public Collection<MenuAction> Items
        {
            get { return this.items; }
        }
    }
}

namespace Microsoft.Windows.Design.PropertyEditing
{
    public abstract class PropertyEntry
    {
        public abstract IEnumerable<ModelProperty> ModelProperties { get; }
    }

    public abstract class PropertyValue
    {
        public abstract PropertyEntry ParentProperty { get; }

        public abstract string StringValue { get; set; }

        public abstract object Value { get; set; }
    }

    /// <summary>
    /// An editor that the property grid shows inline, through InlineEditorTemplate.
    /// </summary>
    public class PropertyValueEditor
    {
        public DataTemplate InlineEditorTemplate { get; set; }

        public static EditorAttribute CreateEditorAttribute(Type editorType)
        {
            return new EditorAttribute(editorType, typeof(PropertyValueEditor));
        }
    }
}
