/*
 * Full type names from System.Windows.Interactivity, used to build designer identifiers and to
 * preselect the default trigger.
 */
namespace Brarera.BehaviorSupport.Design.Commons
{
    public static class TypeNames
    {
        public static string Interaction = "System.Windows.Interactivity.Interaction";
        public static string EventTrigger = "System.Windows.Interactivity.EventTrigger";
    }
}
