// Stand-in for Prism 4.1's interaction requests (Microsoft.Practices.Prism.Interactivity.InteractionRequest),
// which no registry here serves: the members this repository calls.
using System;
using System.Windows.Interactivity;

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    public class Notification
    {
        public string Title { get; set; }

        public object Content { get; set; }
    }

    public class Confirmation : Notification
    {
        public bool Confirmed { get; set; }
    }

    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(Notification context, Action callback)
        {
            this.Context = context;
            this.Callback = callback;
        }

        public Notification Context { get; private set; }

        public Action Callback { get; private set; }
    }

    /// <summary>
    /// Fires when its source, an interaction request, raises its Raised event.
    /// </summary>
    public class InteractionRequestTrigger : EventTrigger
    {
        public InteractionRequestTrigger()
        {
            this.EventName = "Raised";
        }
    }
}
