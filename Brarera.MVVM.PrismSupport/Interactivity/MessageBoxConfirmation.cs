/*
 * Prism Confirmation extended with an optional choice of message box buttons, where null means
 * none was chosen.
 */
using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	public class MessageBoxConfirmation : Confirmation
	{
		public MessageBoxButton? MessageBoxButton
		{
			get;
			set;
		}
	}
}
