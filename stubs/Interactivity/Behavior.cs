// Stand-in for the Blend Interactivity library (System.Windows.Interactivity): behaviors and the
// attached collections that hold behaviors and triggers.
namespace System.Windows.Interactivity
{
    public abstract class Behavior : AttachedObject
    {
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    /// <summary>
    /// Interaction.Behaviors and Interaction.Triggers: what is added to them is attached to the element.
    /// </summary>
    public static class Interaction
    {
        // Registered under other names than Behaviors and Triggers, so that XAML reaches the
        // collections through GetBehaviors and GetTriggers, which create them.
        private static readonly DependencyProperty BehaviorCollectionProperty =
            DependencyProperty.RegisterAttached("BehaviorCollection", typeof(AttachableCollection<Behavior>), typeof(Interaction));

        private static readonly DependencyProperty TriggerCollectionProperty =
            DependencyProperty.RegisterAttached("TriggerCollection", typeof(AttachableCollection<TriggerBase>), typeof(Interaction));

        public static AttachableCollection<Behavior> GetBehaviors(DependencyObject obj)
        {
            return GetCollection<Behavior>(obj, BehaviorCollectionProperty);
        }

        public static AttachableCollection<TriggerBase> GetTriggers(DependencyObject obj)
        {
            return GetCollection<TriggerBase>(obj, TriggerCollectionProperty);
        }

        private static AttachableCollection<T> GetCollection<T>(DependencyObject obj, DependencyProperty property) where T : AttachedObject
        {
            var collection = (AttachableCollection<T>)obj.GetValue(property);
            if (collection == null)
            {
                collection = new AttachableCollection<T>();
                obj.SetValue(property, collection);
                collection.Attach(obj);
            }
            return collection;
        }
    }
}
