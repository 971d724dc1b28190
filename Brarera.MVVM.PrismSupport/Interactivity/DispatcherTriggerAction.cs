using System;
using System.Windows;
using System.Windows.Interactivity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
    /// <summary>
    /// Runs the action for an interaction request on its element's Dispatcher.
    /// </summary>
    public abstract class DispatcherTriggerAction : TriggerAction<DependencyObject>
    {
        protected override void Invoke(object parameter)
        {
            // A trigger other than an interaction request's hands in other args; the action then gets
            // the empty request.
            var e = parameter as InteractionRequestedEventArgs ?? InteractionRequestEventArgsNullObject.Empty;
            this.AssociatedObject.Dispatcher.Invoke(new Action(() => this.InvokeAction(e)));
        }

        protected abstract void InvokeAction(InteractionRequestedEventArgs e);
    }
}
