/*
 * Turns a Notification's Content into display text.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	/// <summary>
	/// Notificationの拡張メソッド
	/// </summary>
	public static class NotificationExtensions
	{
		/// <summary>
		/// Contentを文字列で取得する。Contentがなければnull
		/// </summary>
		public static string GetMessage(this Notification self)
		{
			// The text comes from Content's own ToString, so an int 5 gives "5"; null Content
			// gives null, not an empty string.
			return self.Content == null ? null : self.Content.ToString();
		}
	}
}
