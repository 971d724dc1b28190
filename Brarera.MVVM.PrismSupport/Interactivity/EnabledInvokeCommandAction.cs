/*
 * Runs a bound command when its trigger fires and, while IsApplyEnable is true, keeps the attached
 * element's IsEnabled in step with the command's CanExecute. Changes to Command or IsApplyEnable
 * move one stored handler on and off CanExecuteChanged, so the subscription exists only while a
 * command is set and IsApplyEnable is true. When the command raises the event, the handler sets
 * IsEnabled from CanExecute with the current CommandParameter.
 */
using System;
using System.Windows;
using System.Windows.Input;
namespace Brarera.MVVM.PrismSupport.Interactivity
{
	public class EnabledInvokeCommandAction : System.Windows.Interactivity.TriggerAction<FrameworkElement>
	{
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(EnabledInvokeCommandAction), new PropertyMetadata((DependencyObject s, DependencyPropertyChangedEventArgs e) =>
		{
            ((EnabledInvokeCommandAction)s).CommandChanged(e);
		}));
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(EnabledInvokeCommandAction), new PropertyMetadata());
		public static readonly DependencyProperty IsApplyEnableProperty = DependencyProperty.Register("IsApplyEnable", typeof(bool), typeof(EnabledInvokeCommandAction), new PropertyMetadata(true, (DependencyObject s, DependencyPropertyChangedEventArgs e) =>
		{
            ((EnabledInvokeCommandAction)s).IsApplyEnableChanged(e);
		}));
        /// <summary>
        /// One delegate is kept for the object's lifetime so every subscribe and unsubscribe uses
        /// the same handler.
        /// </summary>
        private EventHandler canExecuteEventHandler;
        public EnabledInvokeCommandAction()
        {
            canExecuteEventHandler = Command_CanExecuteChanged;
        }
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        public bool IsApplyEnable
        {
            get { return (bool)GetValue(IsApplyEnableProperty); }
            set { SetValue(IsApplyEnableProperty, value); }
        }


        protected override void Invoke(object parameter)
        {
            // CanExecute is checked again here because the element is not disabled while
            // IsApplyEnable is false. Without a command, such as before its binding resolves,
            // nothing runs.
            if (this.Command != null && this.Command.CanExecute(this.CommandParameter))
            {
                this.Command.Execute(this.CommandParameter);
            }
        }
        private void CommandChanged(DependencyPropertyChangedEventArgs e)
        {
            var old = e.OldValue as ICommand;
            var @new = e.NewValue as ICommand;

            if (old != null)
            {
                // The replaced command must stop driving this element, or both commands would
                // toggle IsEnabled.
                old.CanExecuteChanged -= this.canExecuteEventHandler;
            }
            // While IsApplyEnable is false the subscription is skipped; IsApplyEnableChanged adds
            // it once the flag turns true.
            if (@new != null && this.IsApplyEnable)
            {
                @new.CanExecuteChanged += this.canExecuteEventHandler;
            }
        }
        private void IsApplyEnableChanged(DependencyPropertyChangedEventArgs e)
        {
            if (this.Command == null)
            {
                return;
            }

            // Removing before adding keeps at most one subscription on the command.
            this.Command.CanExecuteChanged -= this.canExecuteEventHandler;
            // When the flag turns false, IsEnabled keeps whatever value it last had.
            if ((bool)e.NewValue)
            {
                this.Command.CanExecuteChanged += this.canExecuteEventHandler;
            }
        }

        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            // Before attach or after detach there is no element to update.
            if (this.AssociatedObject == null)
            {
                return;
            }

            if (this.IsApplyEnable)
            {
                this.AssociatedObject.IsEnabled = this.Command.CanExecute(this.CommandParameter);
            }
        }
	}
}
