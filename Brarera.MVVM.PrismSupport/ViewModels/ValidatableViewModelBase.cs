/*
 * Base view model that checks each property against its DataAnnotations attributes whenever a
 * change is raised. It stores failures per property in a lazily created Prism ErrorsContainer and
 * exposes them through both IDataErrorInfo and INotifyDataErrorInfo. RaisePropertyChanged
 * validates before notifying. ValidateProperty reads the current value through a reflected
 * property cache and then sets or clears that property's errors. The container's change callback
 * re-raises HasErrors and ValidationErrors and fires ErrorsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.ViewModel;

namespace Brarera.MVVM.PrismSupport.ViewModels
{
    /// <summary>
    /// バリデーション対応版ViewModelの基底クラス
    /// </summary>
    public abstract class ValidatableViewModelBase : ViewModelBase, IDataErrorInfo, INotifyDataErrorInfo
    {
        /// <summary>
        /// Lock used only while first creating the errors container.
        /// </summary>
        private object syncObject = new object();

        /// <summary>
        /// エラー格納先コンテナ
        /// </summary>
        private ErrorsContainer<ValidationErrorViewModel> errors;

        /// <summary>
        /// エラー格納先コンテナを取得する
        /// </summary>
        protected ErrorsContainer<ValidationErrorViewModel> Errors
        {
            // Double-checked locking creates the container once. Its callback goes through the
            // overridden RaisePropertyChanged, so HasErrors and ValidationErrors are themselves
            // validated each time errors change.
            get
            {
                if (this.errors == null)
                {
                    lock (this.syncObject)
                    {
                        if (this.errors == null)
                        {
                            this.errors = new ErrorsContainer<ValidationErrorViewModel>(p => 
                            {
                                this.RaisePropertyChanged("HasErrors");
                                this.RaisePropertyChanged("ValidationErrors");
                                this.OnErrorChanged(p);
                            });
                        }
                    }
                }

                return this.errors;
            }
        }

        private Dictionary<string, PropertyInfo> propertyCache;
        private Dictionary<string, PropertyInfo> PropertyCache
        {
            get
            {
                if (this.propertyCache == null)
                {
                    // Indexed properties are excluded, so the class's own this[string] indexer
                    // stays out of the cache and GetValue(this, null) needs no index arguments.
                    this.propertyCache =
                        this.GetType()
                        .GetProperties()
                        .Where(p => p.GetIndexParameters().Length == 0)
                        .ToDictionary(p => p.Name);
                }

                return this.propertyCache;
            }
        }

        string IDataErrorInfo.Error
        {
            // Object-level error text is not supported; reading Error through the interface
            // throws.
            get { throw new NotSupportedException(); }
        }

        public string this[string columnName]
        {
            get
            {
                // Returns only the first message for the column, or null when the column has no
                // errors.
                return
                    this.Errors.GetErrors(columnName)
                    .Select(e => e.ErrorMessage)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// エラーがあるかを取得する
        /// </summary>
        public bool HasErrors
        {
            get { return this.Errors.HasErrors; }
        }

        /// <summary>
        /// 検証エラーを取得する
        /// </summary>
        public IEnumerable<ValidationErrorViewModel> ValidationErrors
        {
            get
            {
                // Flattens the errors of every cached property name. The query runs again on each
                // enumeration and covers only errors keyed by public non-indexed property names.
                return
                    from p in this.PropertyCache.Keys
                    from e in this.Errors.GetErrors(p)
                    select e;
            }
        }

        /// <summary>
        /// プロパティの変更を通知する
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected override void RaisePropertyChanged(string propertyName)
        {
            // Validation happens before the notification, so bindings that refresh on the change
            // already see the current errors.
            this.ValidateProperty(propertyName);

            base.RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// 全プロパティを検証する
        /// </summary>
        public void ValidateProperties()
        {
            foreach (var propertyName in this.PropertyCache.Keys)
            {
                this.ValidateProperty(propertyName);
            }
        }

        /// <summary>
        /// プロパティを検証する
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        public void ValidateProperty(string propertyName)
        {
            // The name must be a PropertyCache key; an unknown name throws KeyNotFoundException
            // and a null name throws ArgumentNullException.
            var value = this.PropertyCache[propertyName].GetValue(this, null);
            var errorResults = new List<ValidationResult>();

            // MemberName selects which property's attributes are checked against value; each
            // failure is added to errorResults.
            if (!Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, errorResults))
            {
                // Each error is keyed by the first member name of its ValidationResult and
                // replaces the property's previous errors.
                this.Errors.SetErrors(
                    propertyName,
                    errorResults.Select(r => new ValidationErrorViewModel(r.MemberNames.First(), r.ErrorMessage))
                    );
            }
            else
            {
                // A value that passes removes any earlier errors for that property.
                this.Errors.ClearErrors(propertyName);
            }
        }

        /// <summary>
        /// エラー発生通知
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// エラー発生通知を行う
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected virtual void OnErrorChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the check and
            // the call cannot cause a null invocation.
            var watcher = this.ErrorsChanged;
            if (watcher != null)
            {
                watcher(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// エラーを取得する
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // Yields ValidationErrorViewModel objects rather than message strings.
            return this.Errors.GetErrors(propertyName);
        }
    }
}
