/*
 * Asks the user to confirm before a trigger runs its actions. Attached to a trigger, it handles
 * the trigger's PreviewInvoke and shows Message and Title in an OK/Cancel message box. It cancels
 * the invocation when Cancel is chosen.
 */
using System.Windows.Interactivity;
using System.Windows;
using TriggerBase = System.Windows.Interactivity.TriggerBase;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	/// <summary>
	/// メッセージボックスを使った確認用のBehavior
	/// </summary>
	public class ConfirmPreviewActionBehavior : Behavior<TriggerBase>
	{
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ConfirmPreviewActionBehavior),
			new PropertyMetadata("確認"));
		public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(ConfirmPreviewActionBehavior),
			new PropertyMetadata(string.Empty));

		public string Message
		{
			set { SetValue(MessageProperty, value); }
			get { return (string)GetValue(MessageProperty); }
		}

		public string Title
		{
			set { SetValue(TitleProperty, value); }
			get { return (string)GetValue(TitleProperty); }
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.PreviewInvoke += PreviewInvoke;
		}

		protected override void OnDetaching()
		{
			// Unsubscribing here pairs with the subscription in OnAttached, so a detached behavior
			// no longer shows the box.
			AssociatedObject.PreviewInvoke -= PreviewInvoke;
			base.OnDetaching();
		}

		/// <summary>
		/// TriggerのPreviewInvokeで走る処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PreviewInvoke(object sender, PreviewInvokeEventArgs e)
		{
			// Only a Cancel result sets Cancelling to true; any other result lets the trigger go
			// on.
			e.Cancelling = MessageBox.Show(Message, Title, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel;
		}
	}
}
