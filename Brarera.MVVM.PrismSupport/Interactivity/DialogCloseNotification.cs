/*
 * Prism notification carrying a boolean dialog result, set once in the constructor and read-only
 * afterwards.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	/// <summary>
	/// ダイアログを閉じるための通知
	/// </summary>
	public class DialogCloseNotification : Notification
	{
		public bool DialogResult
		{
			get;
			private set;
		}


		public DialogCloseNotification(bool dialogResult)
		{
			this.DialogResult = dialogResult;
		}
	}
}
