/*
 * Property value editor whose inline template is the "template" entry of an
 * EventNamePropertyEditorResourceDictionary created for each editor instance.
 */
using Microsoft.Windows.Design.PropertyEditing;
using System.Windows;

namespace Brarera.BehaviorSupport.Design.Commons.Editors
{
    public class EventNamePropertyEditor : PropertyValueEditor
    {
        private EventNamePropertyEditorResourceDictionary res = new EventNamePropertyEditorResourceDictionary();

        public EventNamePropertyEditor()
            : base()
        {
            this.InlineEditorTemplate = res.Template;
        }
    }
}
