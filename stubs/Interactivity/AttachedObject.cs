// Stand-in for the Blend Interactivity library (System.Windows.Interactivity), which no registry here
// serves: the members this repository calls, and the attaching that makes them work.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// The common part of behaviors, triggers and actions: each is attached to one element at a time.
    /// Freezable, so that inside the element's collections their bindings find the element's DataContext.
    /// </summary>
    public abstract class AttachedObject : Freezable
    {
        protected DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject dependencyObject)
        {
            this.AssociatedObject = dependencyObject;
            this.OnAttached();
        }

        internal void Detach()
        {
            this.OnDetaching();
            this.AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(this.GetType());
        }
    }

    /// <summary>
    /// A collection whose items are attached to the collection's element while they are in it.
    /// </summary>
    public class AttachableCollection<T> : FreezableCollection<T> where T : AttachedObject
    {
        private readonly List<T> attached = new List<T>();
        private DependencyObject associatedObject;

        public AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (sender, e) => this.Synchronize();
        }

        internal void Attach(DependencyObject dependencyObject)
        {
            this.associatedObject = dependencyObject;
            this.Synchronize();
        }

        internal void Detach()
        {
            this.associatedObject = null;
            this.Synchronize();
        }

        /// <summary>
        /// Detaches the items that left the collection (all of them once it is detached) and attaches
        /// the new ones.
        /// </summary>
        private void Synchronize()
        {
            foreach (var item in this.attached.Where(i => this.associatedObject == null || !this.Contains(i)).ToList())
            {
                this.attached.Remove(item);
                item.Detach();
            }
            if (this.associatedObject == null)
            {
                return;
            }
            foreach (var item in this.Where(i => !this.attached.Contains(i)).ToList())
            {
                this.attached.Add(item);
                item.Attach(this.associatedObject);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new AttachableCollection<T>();
        }
    }
}
