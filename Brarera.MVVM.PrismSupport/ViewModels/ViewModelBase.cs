using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.ViewModel;

namespace Brarera.MVVM.PrismSupport.ViewModels
{
    /// <summary>
    /// ViewModelの基底クラス
    /// </summary>
    public abstract class ViewModelBase : NotificationObject
    {
        /// <summary>
        /// CommandManagerは弱参照でしか持たないため、RequerySuggestedのハンドラをここで保持する
        /// </summary>
        internal readonly List<EventHandler> RequerySuggestedEventHandlers = new List<EventHandler>();
    }
}
