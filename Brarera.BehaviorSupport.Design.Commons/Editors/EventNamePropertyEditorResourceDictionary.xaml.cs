/*
 * Resource dictionary loaded from its XAML that exposes its "template" entry as a DataTemplate;
 * Template is null if that entry is missing or has another type.
 */
using System.Windows;

namespace Brarera.BehaviorSupport.Design.Commons.Editors
{
    /// <summary>
    /// EventNamePropertyEditorResourceDictionary.xaml の相互作用ロジック
    /// </summary>
    public partial class EventNamePropertyEditorResourceDictionary : ResourceDictionary
    {
        public EventNamePropertyEditorResourceDictionary()
        {
            InitializeComponent();
        }

        public DataTemplate Template
        {
            get { return this["template"] as DataTemplate; }
        }
    }
}
