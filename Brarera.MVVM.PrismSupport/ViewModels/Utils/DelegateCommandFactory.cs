/*
 * Builds Prism DelegateCommand instances by reflection and assigns them to a view model's command
 * property. The property type's first generic argument picks DelegateCommand<T>, and a non-generic
 * property falls back to the plain DelegateCommand. Execute and can-execute delegates are bound to
 * the view model's methods. Command and delegate types are cached per parameter type in a
 * dictionary guarded by a lock.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Brarera.MVVM.PrismSupport.ViewModels.Utils
{
    internal static class DelegateCommandFactory
    {
        private static readonly Func<bool> TrueDelegate = () => true;
        private static readonly Func<object, bool> ParamTrueDelegate = _ => true;

        /// <summary>
        /// Maps each parameter type to its command type, execute delegate type and can-execute
        /// delegate type; the key typeof(void) means the non-generic command.
        /// </summary>
        private static readonly Dictionary<Type, Tuple<Type, Type, Type>> CommandTypeCache;

        static DelegateCommandFactory()
        {
            CommandTypeCache = new Dictionary<Type, Tuple<Type, Type, Type>>();
            CommandTypeCache[typeof(void)] = Tuple.Create(typeof(DelegateCommand), typeof(Action), typeof(Func<bool>));
        }

        internal static void CreateAndSetCommand(ViewModelBase viewModel, ViewModelCommandInfo info)
        {
            // For example, DelegateCommand<string> yields string, while DelegateCommand has no
            // generic arguments and yields void.
            var paramType = info.CommandProperty.PropertyType.GetGenericArguments().FirstOrDefault() ?? typeof(void);

            var types = GetCommandTypes(paramType);

            // Without a CanExecuteMethod, the command is always executable.
            var canExecute = paramType == typeof(void) ? TrueDelegate : (Delegate)ParamTrueDelegate;
            if (info.CanExecuteMethod != null)
            {
                canExecute = Delegate.CreateDelegate(types.Item3, viewModel, info.CanExecuteMethod);
            }
            // CreateInstance picks the constructor that takes the execute and can-execute
            // delegates.
            var command = Activator.CreateInstance(types.Item1, Delegate.CreateDelegate(types.Item2, viewModel, info.ExecuteMethod), canExecute);
            info.CommandProperty.SetValue(viewModel, command, null);
        }

        private static Tuple<Type, Type, Type> GetCommandTypes(Type paramType)
        {
            // The lock makes the check and the add one step when several threads build commands.
            lock (CommandTypeCache)
            {
                if (CommandTypeCache.ContainsKey(paramType))
                {
                    return CommandTypeCache[paramType];
                }

                // For string this gives DelegateCommand<string>, Action<string> and Func<string,
                // bool>.
                var commandType = typeof(DelegateCommand<>).MakeGenericType(paramType);
                var actionType = typeof(Action<>).MakeGenericType(paramType);
                var funcType = typeof(Func<,>).MakeGenericType(paramType, typeof(bool));

                var t = Tuple.Create(commandType, actionType, funcType);
                CommandTypeCache.Add(paramType, t);

                return t;
            }
        }
    }
}
