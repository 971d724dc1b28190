/*
 * Answers a Prism confirmation request with a blocking OK/Cancel message box, storing the choice
 * on the request's Confirmation before calling back.
 */
using System;
using System.Windows.Interactivity;
using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
    [DefaultTrigger(typeof(DependencyObject), typeof(InteractionRequestTrigger))]
    public class ConfirmationAction : DispatcherTriggerAction
    {
        protected override void InvokeAction(InteractionRequestedEventArgs e)
        {
            var confirmation = e.Context as Confirmation;

            // Any other context type, or none, is rejected.
            if (confirmation == null)
            {
                throw new ArgumentException("expected Confirmation but " + e.Context);
            }

            confirmation.Confirmed = MessageBox.Show(confirmation.Content.ToString(), confirmation.Title, MessageBoxButton.OKCancel) == MessageBoxResult.OK;
            // Runs only after Confirmed is set, so the requester reads the answer.
            e.Callback();
        }
    }
}
