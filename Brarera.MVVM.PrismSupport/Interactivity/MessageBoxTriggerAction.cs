/*
 * Shows a modal WPF message box when an interaction request fires. It takes the text, caption and
 * buttons from the request's context when that context supplies them, and otherwise falls back to
 * the action's dependency properties. When the context is a MessageBoxConfirmation, the user's
 * answer is written back to its Confirmed flag before the request's callback runs.
 */
using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
    /// <summary>
    /// MessageBoxを表示するトリガーアクション
    /// </summary>
    public class MessageBoxTriggerAction : DispatcherTriggerAction
    {
        /// <summary>
        /// These shared fallback instances let the members be read without null checks. NullObject
        /// also serves, by reference comparison, as the marker that no MessageBoxConfirmation was
        /// supplied.
        /// </summary>
        private static readonly MessageBoxConfirmation NullObject = new MessageBoxConfirmation();
        private static readonly Notification NullNotification = new Notification();

        /// <summary>
        /// MessageBoxButton依存プロパティ
        /// </summary>
        public static readonly DependencyProperty MessageBoxButtonProperty =
            DependencyProperty.Register(
                "MessageBoxButton",
                typeof(MessageBoxButton),
                typeof(MessageBoxTriggerAction),
                new PropertyMetadata(MessageBoxButton.OK));

        /// <summary>
        /// ボタンの種類
        /// </summary>
        public MessageBoxButton MessageBoxButton 
        {
            get { return (MessageBoxButton)this.GetValue(MessageBoxButtonProperty); }
            set { this.SetValue(MessageBoxButtonProperty, value); }
        }

        /// <summary>
        /// MessageBoxText依存プロパティ
        /// </summary>
        public static readonly DependencyProperty MessageBoxTextProperty =
            DependencyProperty.Register(
                "MessageBoxText",
                typeof(string),
                typeof(MessageBoxTriggerAction),
                new PropertyMetadata(null));

        /// <summary>
        /// メッセージ文章
        /// </summary>
        public string MessageBoxText
        {
            get { return (string)this.GetValue(MessageBoxTextProperty); }
            set { this.SetValue(MessageBoxTextProperty, value); }
        }

        /// <summary>
        /// Title依存プロパティ
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                "Title",
                typeof(string),
                typeof(MessageBoxTriggerAction),
                new PropertyMetadata(null));

        /// <summary>
        /// タイトル文字列
        /// </summary>
        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// アクションを実行する
        /// </summary>
        /// <param name="e">実行時引数</param>
        protected override void InvokeAction(InteractionRequestedEventArgs e)
        {
            // A null Context is replaced by an empty Notification, so the lookups below need no
            // null checks.
            var notification = e.Context ?? NullNotification;

            var confirm = e.Context as MessageBoxConfirmation ?? NullObject;

            // Values from the context take priority; the action's own MessageBoxText and Title are
            // used only where the context yields null.
            var messageBoxText = notification.GetMessage() ?? this.MessageBoxText;
            var caption = notification.Title ?? this.Title;

            // The button set likewise comes from the confirmation when its MessageBoxButton has a
            // value, and otherwise from the dependency property, which defaults to OK.
            var result = MessageBox.Show(
                messageBoxText,
                caption,
                confirm.MessageBoxButton ?? this.MessageBoxButton);

            // Only a real MessageBoxConfirmation taken from the context receives the result; the
            // shared fallback is left untouched.
            if (confirm != NullObject)
            {
                // OK and Yes count as confirmed; any other result, such as No or Cancel, sets
                // Confirmed to false.
                confirm.Confirmed = result == MessageBoxResult.OK || result == MessageBoxResult.Yes;
            }

            // MessageBox.Show blocks until the user answers, so the callback runs only after
            // Confirmed has been set.
            e.Callback();
        }
    }
}
