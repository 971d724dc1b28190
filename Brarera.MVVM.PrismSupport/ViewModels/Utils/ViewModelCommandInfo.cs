using System.Reflection;

namespace Brarera.MVVM.PrismSupport.ViewModels.Utils
{
    /// <summary>
    /// A command property and the methods its command runs; CanExecuteMethod is null where there is none.
    /// </summary>
    internal class ViewModelCommandInfo
    {
        internal ViewModelCommandInfo(PropertyInfo commandProperty, MethodInfo executeMethod, MethodInfo canExecuteMethod)
        {
            this.CommandProperty = commandProperty;
            this.ExecuteMethod = executeMethod;
            this.CanExecuteMethod = canExecuteMethod;
        }

        internal PropertyInfo CommandProperty { get; private set; }

        internal MethodInfo ExecuteMethod { get; private set; }

        internal MethodInfo CanExecuteMethod { get; private set; }
    }
}
