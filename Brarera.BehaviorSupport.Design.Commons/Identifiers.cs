/*
 * Designer identifiers for the Interaction type named in TypeNames and for its Behaviors and
 * Triggers properties, used to reach those collections on a selected item.
 */
using Microsoft.Windows.Design.Metadata;

namespace Brarera.BehaviorSupport.Design.Commons
{
    public static class Identifiers
    {
        public static TypeIdentifier Interaction = new TypeIdentifier(TypeNames.Interaction);
        public static PropertyIdentifier BehaviorsProperty = new PropertyIdentifier(Interaction, "Behaviors");
        public static PropertyIdentifier TriggersProperty = new PropertyIdentifier(Interaction, "Triggers");
    }
}
