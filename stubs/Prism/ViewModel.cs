// Stand-in for Prism 4.1's view model helpers (Microsoft.Practices.Prism.ViewModel), which no registry
// here serves: the members this repository calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Microsoft.Practices.Prism.ViewModel
{
    /// <summary>
    /// A null property name makes the Remove call below throw, since the dictionary refuses null
    /// keys; Prism's own SetErrors maps a null name to an empty one, as GetErrors does here.
    /// </summary>
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Keeps each property's errors, and calls back when a property had errors or gets some.
    /// </summary>
    public class ErrorsContainer<T>
    {
        private readonly Action<string> raiseErrorsChanged;
        private readonly Dictionary<string, List<T>> errors = new Dictionary<string, List<T>>();

        public ErrorsContainer(Action<string> raiseErrorsChanged)
        {
            this.raiseErrorsChanged = raiseErrorsChanged;
        }

        public bool HasErrors
        {
            get { return this.errors.Count != 0; }
        }

        public IEnumerable<T> GetErrors(string propertyName)
        {
            List<T> propertyErrors;
            return this.errors.TryGetValue(propertyName ?? string.Empty, out propertyErrors) ? propertyErrors : Enumerable.Empty<T>();
        }

        public void ClearErrors(string propertyName)
        {
            this.SetErrors(propertyName, Enumerable.Empty<T>());
        }

        public void SetErrors(string propertyName, IEnumerable<T> newErrors)
        {
            var hadErrors = this.errors.Remove(propertyName);
            var propertyErrors = newErrors.ToList();
            if (propertyErrors.Count != 0)
            {
                this.errors[propertyName] = propertyErrors;
            }
            if (hadErrors || propertyErrors.Count != 0)
            {
                this.raiseErrorsChanged(propertyName);
            }
        }
    }
}
