/*
 * Prepares a view model after construction. It first runs
 * DelegateCommandFactory.CreateAndSetCommand for each auto-init command entry. It then subscribes
 * a handler for every command property to CommandManager.RequerySuggested, so
 * InvalidateRequerySuggested makes each command raise CanExecuteChanged.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Brarera.MVVM.PrismSupport.Utils;

namespace Brarera.MVVM.PrismSupport.ViewModels.Utils
{
	public class ViewModelInitializer
	{
		/// <summary>
		/// ViewModelを初期化します。
		/// ・自動的にCommandの生成とプロパティへの設定
		/// ・CommandをRequerySuggestedを埋め込む
		/// </summary>
		/// <param name="viewModel"></param>
		public static void InitializeViewModel(ViewModelBase viewModel)
		{
			if (viewModel == null)
			{
				throw new ArgumentNullException("viewModel");
			}
			var viewModelInfo = ViewModelReflectionUtil.GetViewModelInfo(viewModel.GetType());

			// 自動Initプロパティを初期化
			foreach (var keyValue in viewModelInfo.AutoInitCommands)
			{
				DelegateCommandFactory.CreateAndSetCommand(viewModel, keyValue.Value);
			}

			// RequerySuggestedを埋め込む
			foreach (var command in viewModelInfo.CommandProperties.Values.Select(e => (DelegateCommandBase)e.GetValue(viewModel, null)))
			{
				var handler = MakeEventHandler(command);
				CommandManager.RequerySuggested += handler;
				// CommandManager keeps only a weak reference, so the view model's list is what
				// keeps this delegate alive.
				viewModel.RequerySuggestedEventHandlers.Add(handler);
			}
		}

		internal static EventHandler MakeEventHandler(DelegateCommandBase command)
		{
			return (sender, e) => command.RaiseCanExecuteChanged();
		}
	}
}
