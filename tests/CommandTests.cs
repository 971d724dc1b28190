/*
 * Checks that ViewModelInitializer fills each [AutoInit] command property with a command that runs
 * the matching Execute method and, where one exists, the Can...Execute method. It also checks that
 * CommandManager and WeakEventHandler hold their listeners weakly. A listener that only another,
 * finished thread created is collected before the event is raised. Only a listener the test still
 * holds may be called. Listener counts calls in one static field, so each test resets it first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Brarera.MVVM.PrismSupport.Utils;
using Brarera.MVVM.PrismSupport.ViewModels;
using Brarera.MVVM.PrismSupport.ViewModels.Utils;
using Microsoft.Practices.Prism.Commands;
using Xunit;

// CommandManager is one static list for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brarera.Tests
{
    public class CommandTests
    {
        public class CommandViewModel : ViewModelBase
        {
            /// <summary>
            /// Each command method appends its own tag here, so the order of Execute calls can be
            /// checked in one assertion.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            public bool CanSave;

            public CommandViewModel()
            {
                // Built before InitializeViewModel and carries no [AutoInit], so it shows that
                // requery reaches a command the initializer did not create.
                this.ManualCommand = new DelegateCommand(() => this.Calls.Add("Manual"), () => true);
                ViewModelInitializer.InitializeViewModel(this);
            }

            [AutoInit]
            public DelegateCommand SaveCommand { get; private set; }

            [AutoInit]
            public DelegateCommand CloseCommand { get; private set; }

            [AutoInit]
            public DelegateCommand<string> OpenCommand { get; private set; }

            [AutoInit]
            public DelegateCommand<string> SendCommand { get; private set; }

            public DelegateCommand ManualCommand { get; private set; }

            private void SaveExecute() { this.Calls.Add("Save"); }
            private bool CanSaveExecute() { return this.CanSave; }
            public void CloseExecute() { this.Calls.Add("Close"); }
            private void OpenExecute(string name) { this.Calls.Add("Open " + name); }
            /// <summary>
            /// A null argument makes OpenCommand unable to execute, while SendCommand, with no Can
            /// method, can always execute.
            /// </summary>
            private bool CanOpenExecute(string name) { return name != null; }
            private void SendExecute(string name) { this.Calls.Add("Send " + name); }
        }

        public class Listener
        {
            /// <summary>
            /// Static so that calls reaching a collected listener would still be counted; one call
            /// means only the kept listener ran.
            /// </summary>
            public static int Calls;

            public void OnEvent(object sender, EventArgs e) { Calls++; }
        }

        private static event EventHandler Raised;

        private static void StaticHandler(object sender, EventArgs e) { }

        /// <summary>
        /// Makes a listener on another thread, so that no stack of this one keeps it alive.
        /// </summary>
        private static void OnOtherThread(ThreadStart start)
        {
            var thread = new Thread(start);
            thread.Start();
            // After Join the thread's stack is gone; two collections around the finalizer wait
            // leave the new listener reachable only through weak references.
            thread.Join();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        [Fact]
        public void InitializeViewModelCreatesAutoInitCommandsThatRunTheirMethods()
        {
            var viewModel = new CommandViewModel();

            // CanSave starts false, so SaveCommand must ask CanSaveExecute instead of returning
            // true.
            Assert.False(viewModel.SaveCommand.CanExecute(null));
            viewModel.CanSave = true;
            Assert.True(viewModel.SaveCommand.CanExecute(null));
            Assert.True(viewModel.CloseCommand.CanExecute(null));
            Assert.True(viewModel.OpenCommand.CanExecute("a"));
            Assert.False(viewModel.OpenCommand.CanExecute(null));
            Assert.True(viewModel.SendCommand.CanExecute(null));

            viewModel.SaveCommand.Execute(null);
            viewModel.CloseCommand.Execute(null);
            viewModel.OpenCommand.Execute("a");
            viewModel.SendCommand.Execute("b");
            // Save and Open use private methods and Close a public one, so the test expects the
            // initializer to find both kinds.
            Assert.Equal(new[] { "Save", "Close", "Open a", "Send b" }, viewModel.Calls);
        }

        [Fact]
        public void InvalidateRequerySuggestedReachesEveryCommandOfALiveViewModel()
        {
            var viewModel = new CommandViewModel();
            var raised = new List<object>();
            foreach (var command in new DelegateCommandBase[] { viewModel.SaveCommand, viewModel.OpenCommand, viewModel.ManualCommand })
            {
                command.CanExecuteChanged += (s, e) => raised.Add(s);
            }

            // The view model alone keeps its handlers alive: CommandManager holds them weakly.
            GC.Collect();
            CommandManager.InvalidateRequerySuggested();

            // Each of the three commands raises once, so three entries mean no command is missed
            // or raised twice.
            Assert.Equal(3, raised.Count);
            Assert.Equal(new HashSet<object> { viewModel.SaveCommand, viewModel.OpenCommand, viewModel.ManualCommand }, new HashSet<object>(raised));
        }

        [Fact]
        public void CommandManagerDoesNotCallACollectedHandler()
        {
            Listener.Calls = 0;
            var kept = new Listener();
            EventHandler keptHandler = kept.OnEvent;
            CommandManager.RequerySuggested += keptHandler;
            // The new Listener is stored nowhere, so once collected, a second call would show
            // CommandManager kept it alive.
            OnOtherThread(() => CommandManager.RequerySuggested += new Listener().OnEvent);

            CommandManager.InvalidateRequerySuggested();

            Assert.Equal(1, Listener.Calls);
            // Removed so the kept handler does not add calls in later tests through the
            // process-wide list.
            CommandManager.RequerySuggested -= keptHandler;
        }

        [Fact]
        public void WeakEventHandlerDoesNotCallACollectedListenerAndRefusesAStaticHandler()
        {
            Listener.Calls = 0;
            var kept = new Listener();
            Raised += new WeakEventHandler(kept.OnEvent);
            OnOtherThread(() => Raised += new WeakEventHandler(new Listener().OnEvent));

            Raised(null, EventArgs.Empty);

            Assert.Equal(1, Listener.Calls);
            // Without this, kept is no longer used after the handler is added and could be
            // collected during the GC in OnOtherThread, leaving zero calls.
            GC.KeepAlive(kept);
            // A static method has no target to hold weakly, so both forms are expected to refuse
            // it.
            Assert.Throws<ArgumentException>(() => new WeakEventHandler(StaticHandler));
            Assert.Throws<ArgumentException>(() => new WeakEventHandler<EventArgs>(StaticHandler));
        }
    }
}
