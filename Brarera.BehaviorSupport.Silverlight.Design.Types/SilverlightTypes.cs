/*
 * Keeps Type handles for the Silverlight element, behavior and trigger base classes in static
 * readonly fields, so each is looked up once.
 */
namespace Brarera.BehaviorSupport.Silverlight.Design.Types
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;

    internal static class SilverlightTypes
    {
        public static readonly Type FrameworkElementType = typeof(FrameworkElement);
        public static readonly Type BehaviorType = typeof(Behavior);
        /// <summary>
        /// The full namespace picks the Interactivity types, because System.Windows, also imported,
        /// declares types with these names.
        /// </summary>
        public static readonly Type TriggerBaseType = typeof(System.Windows.Interactivity.TriggerBase);
        public static readonly Type TriggerActionType = typeof(System.Windows.Interactivity.TriggerAction);
        public static readonly Type EventTriggerType = typeof(System.Windows.Interactivity.EventTrigger);
    }
}
