/*
 * Replaces WPF's CommandManager with a static event whose handlers are held only through weak
 * references, so subscribing does not keep a handler's delegate alive. InvalidateRequerySuggested
 * calls each live handler with a null sender and drops entries whose delegates have been
 * collected.
 */
using System.Collections.Generic;

namespace Brarera.MVVM.PrismSupport.Utils
{
	/// <summary>
	/// WPFのCommandManagerクラスの代替品
	/// </summary>
	public static class CommandManager
	{
		/// <summary>
		/// RequerySuggestedイベント
		/// DelegateCommandのCanExecuteメソッドを
		/// 呼び出すために使用する
		/// </summary>
		public static event System.EventHandler RequerySuggested
		{
			add { requerySuggestedHandlers.Add(new System.WeakReference(value)); }
			remove { requerySuggestedHandlers.RemoveAll(wr => (wr.Target as System.EventHandler) == value); }
		}

		/// <summary>
		/// RequerySuggested用のイベントハンドラリスト
		/// </summary>
		private static List<System.WeakReference> requerySuggestedHandlers = new List<System.WeakReference>();

		/// <summary>
		/// RequerySuggestedイベントを発行する為の
		/// メソッド
		/// </summary>
		public static void InvalidateRequerySuggested()
		{
			lock (requerySuggestedHandlers)
			{
				// Walking backwards lets RemoveAt drop dead entries without shifting the indices
				// still to be visited.
				for (int i = requerySuggestedHandlers.Count - 1; i >= 0; i--)
				{
					System.WeakReference wr = requerySuggestedHandlers[i];
					if (wr.IsAlive)
					{
						System.EventHandler eh = wr.Target as System.EventHandler;
						if (eh != null)
						{
							eh(null, System.EventArgs.Empty);
						}
					}
					else
					{
						requerySuggestedHandlers.RemoveAt(i);
					}
				}
			}
		}
	}
}
