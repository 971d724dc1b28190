/*
 * Wraps an instance event handler so the event source reaches the handler's target only through a
 * WeakReference. Converting the struct to a delegate yields a handler that, when raised, rebinds
 * the stored method to the target if it is still alive and calls it, and otherwise does nothing.
 * There are two copies, one for EventHandler<T> and one for plain EventHandler.
 */
using System;
using System.Reflection;

namespace Brarera.MVVM.PrismSupport.Utils
{
    public struct WeakEventHandler<T> where T : EventArgs
    {
        private WeakReference target;
        private MethodInfo method;

        public WeakEventHandler(EventHandler<T> handler)
        {
            // A static method has no target, so there is nothing to hold weakly.
            if (handler.Target == null)
            {
                throw new ArgumentException("Not support static method");
            }
            this.target = new WeakReference(handler.Target);
            this.method = handler.Method;
        }

        private void Invoke(object sender, T e)
        {
            if (!this.target.IsAlive)
            {
                return;
            }

            // IsAlive can become stale before the read; copying Target into a local keeps the
            // object alive for the call, and the null check covers collection in between.
            var t = this.target.Target;
            if (t == null)
            {
                return;
            }

            // The delegate is rebuilt on each raise by looking up the stored method's name on the
            // recovered target.
            var handler = (EventHandler<T>)Delegate.CreateDelegate(typeof(EventHandler<T>), t, this.method.Name);
            handler.Invoke(sender, e);
        }

        public static implicit operator EventHandler<T>(WeakEventHandler<T> h)
        {
            // The delegate points at a boxed copy of this struct, which holds only the weak
            // reference.
            return new EventHandler<T>(h.Invoke);
        }
    }

    public struct WeakEventHandler
    {
        private WeakReference target;
        private MethodInfo method;

        public WeakEventHandler(EventHandler handler)
        {
            if (handler.Target == null)
            {
                throw new ArgumentException("Not support static method");
            }
            this.target = new WeakReference(handler.Target);
            this.method = handler.Method;
        }

        private void Invoke(object sender, EventArgs e)
        {
            if (!this.target.IsAlive)
            {
                return;
            }

            var t = this.target.Target;
            if (t == null)
            {
                return;
            }

            var handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), t, this.method.Name);
            handler.Invoke(sender, e);
        }
        public static implicit operator EventHandler(WeakEventHandler h)
        {
            return new EventHandler(h.Invoke);
        }
    }
}
