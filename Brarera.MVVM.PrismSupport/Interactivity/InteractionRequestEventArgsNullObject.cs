/*
 * One shared InteractionRequestedEventArgs with a blank Notification and a do-nothing callback,
 * for places that need event args without a real request.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	/// <summary>
	/// Nullオブジェクトパターンのイベント引数
	/// </summary>
	static class InteractionRequestEventArgsNullObject
	{
		public static readonly InteractionRequestedEventArgs Empty = new InteractionRequestedEventArgs(new Notification(), () => { });
	}
}
