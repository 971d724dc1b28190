// Stand-in for the Blend Interactivity library (System.Windows.Interactivity): triggers and their
// actions.
using System.Reflection;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : AttachedObject
    {
        internal void CallInvoke(object parameter)
        {
            this.Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    public class PreviewInvokeEventArgs : EventArgs
    {
        public bool Cancelling { get; set; }
    }

    /// <summary>
    /// Holds actions that are attached to the trigger's element and invoked when the trigger fires.
    /// </summary>
    [ContentProperty("Actions")]
    public abstract class TriggerBase : AttachedObject
    {
        // A dependency property, so that the actions' bindings find the element through the trigger.
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(AttachableCollection<TriggerAction>), typeof(TriggerBase), new PropertyMetadata());

        protected TriggerBase()
        {
            this.SetValue(ActionsPropertyKey, new AttachableCollection<TriggerAction>());
        }

        public AttachableCollection<TriggerAction> Actions
        {
            get { return (AttachableCollection<TriggerAction>)this.GetValue(ActionsPropertyKey.DependencyProperty); }
        }

        /// <summary>
        /// Raised before the actions run; setting Cancelling keeps them from running.
        /// </summary>
        public event EventHandler<PreviewInvokeEventArgs> PreviewInvoke;

        protected override void OnAttached()
        {
            this.Actions.Attach(this.AssociatedObject);
        }

        protected override void OnDetaching()
        {
            this.Actions.Detach();
        }

        protected void InvokeActions(object parameter)
        {
            var handler = this.PreviewInvoke;
            if (handler != null)
            {
                var e = new PreviewInvokeEventArgs();
                handler(this, e);
                if (e.Cancelling)
                {
                    return;
                }
            }

            foreach (var action in this.Actions)
            {
                action.CallInvoke(parameter);
            }
        }
    }

    /// <summary>
    /// Fires on the event named EventName of SourceObject, else of the element named SourceName, else of
    /// its own element, with that event's args.
    /// </summary>
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty SourceObjectProperty =
            DependencyProperty.Register("SourceObject", typeof(object), typeof(EventTrigger), new PropertyMetadata((s, e) => ((EventTrigger)s).Resubscribe()));

        private object source;
        private EventInfo sourceEvent;
        private Delegate handler;

        public string EventName { get; set; }

        public string SourceName { get; set; }

        public object SourceObject
        {
            get { return this.GetValue(SourceObjectProperty); }
            set { this.SetValue(SourceObjectProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // A source named in XAML, or bound, may only be there once the element is loaded.
            var element = this.AssociatedObject as FrameworkElement;
            if (element != null)
            {
                element.Loaded += this.Element_Loaded;
            }
            this.Subscribe();
        }

        protected override void OnDetaching()
        {
            var element = this.AssociatedObject as FrameworkElement;
            if (element != null)
            {
                element.Loaded -= this.Element_Loaded;
            }
            this.Unsubscribe();
            base.OnDetaching();
        }

        private void Element_Loaded(object sender, RoutedEventArgs e)
        {
            this.Resubscribe();
        }

        private void Resubscribe()
        {
            this.Unsubscribe();
            if (this.AssociatedObject != null)
            {
                this.Subscribe();
            }
        }

        private void Subscribe()
        {
            var element = this.AssociatedObject as FrameworkElement;
            var source = this.SourceObject
                ?? (this.SourceName == null ? this.AssociatedObject : element == null ? null : element.FindName(this.SourceName));
            var sourceEvent = source == null || this.EventName == null ? null : source.GetType().GetEvent(this.EventName);
            if (sourceEvent == null)
            {
                return;
            }

            this.source = source;
            this.sourceEvent = sourceEvent;
            this.handler = Delegate.CreateDelegate(sourceEvent.EventHandlerType, this,
                typeof(EventTrigger).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic));
            sourceEvent.AddEventHandler(source, this.handler);
        }

        private void Unsubscribe()
        {
            if (this.handler != null)
            {
                this.sourceEvent.RemoveEventHandler(this.source, this.handler);
                this.handler = null;
            }
        }

        private void OnEvent(object sender, EventArgs e)
        {
            this.InvokeActions(e);
        }
    }

    /// <summary>
    /// Names the trigger that an action gets by default when it is put on an element of the target type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class DefaultTriggerAttribute : Attribute
    {
        public DefaultTriggerAttribute(Type targetType, Type triggerType)
        {
            this.TargetType = targetType;
            this.TriggerType = triggerType;
        }

        public Type TargetType { get; private set; }

        public Type TriggerType { get; private set; }
    }
}
