/*
 * Reflects once per view model type over its command properties and keeps the result for reuse. A
 * caller asks GetViewModelInfo for a type; under a lock on the shared cache, the first call builds
 * a ViewModelInfo and every later call gets the same instance. Building one collects the public
 * DelegateCommandBase properties by name. For the ones marked [AutoInit], it then finds the
 * Execute and CanExecute methods by a naming convention.
 */
using Brarera.MVVM.PrismSupport.Utils;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Brarera.MVVM.PrismSupport.ViewModels.Utils
{
    internal static class ViewModelReflectionUtil
    {
        /// <summary>
        /// Entries are only added, never removed, so each type's info stays cached for the life of
        /// the process.
        /// </summary>
        private static readonly Dictionary<Type, ViewModelInfo> ViewModelInfoCache = new Dictionary<Type, ViewModelInfo>();

        internal static ViewModelInfo GetViewModelInfo(Type viewModelType)
        {
            // Lookup and add sit under one lock. Without it, two threads could both miss the same
            // type, and the second Add would throw on the duplicate key.
            lock (ViewModelInfoCache)
            {
                ViewModelInfo info;
                if (!ViewModelInfoCache.TryGetValue(viewModelType, out info))
                {
                    info = new ViewModelInfo(viewModelType);
                    ViewModelInfoCache.Add(viewModelType, info);
                }
                return info;
            }
        }
    }

    internal class ViewModelInfo
    {
        /// <summary>
        /// NonPublic lets the convention find private handlers such as PersonViewModel's
        /// SaveExecute. Static is not included, so static methods never match.
        /// </summary>
        private const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Every public property whose type is a DelegateCommandBase, by name.
        /// </summary>
        internal Dictionary<string, PropertyInfo> CommandProperties { get; private set; }

        /// <summary>
        /// The command properties marked [AutoInit]: FooCommand is made from FooExecute and, where it
        /// exists, CanFooExecute.
        /// </summary>
        internal Dictionary<string, ViewModelCommandInfo> AutoInitCommands { get; private set; }

        internal ViewModelInfo(Type viewModelType)
        {
            // GetProperties() with no flags returns public properties only. DelegateCommand and
            // DelegateCommand<T> both pass the test, as both derive from DelegateCommandBase.
            this.CommandProperties = viewModelType.GetProperties()
                .Where(p => typeof(DelegateCommandBase).IsAssignableFrom(p.PropertyType))
                .ToDictionary(p => p.Name);

            this.AutoInitCommands = this.CommandProperties.Values
                .Where(p => p.IsDefined(typeof(AutoInitAttribute), true))
                .ToDictionary(p => p.Name, p =>
                {
                    // SaveCommand gives Save, so SaveExecute and CanSaveExecute; a property named
                    // Go, without the suffix, gives GoExecute and CanGoExecute.
                    var name = p.Name.EndsWith("Command") ? p.Name.Substring(0, p.Name.Length - "Command".Length) : p.Name;
                    // GetMethod gives null where no method has that name, so a missing CanExecute
                    // method leaves null in the info. A name with overloads makes GetMethod throw
                    // AmbiguousMatchException.
                    return new ViewModelCommandInfo(p, viewModelType.GetMethod(name + "Execute", MethodFlags), viewModelType.GetMethod("Can" + name + "Execute", MethodFlags));
                });
        }
    }
}
