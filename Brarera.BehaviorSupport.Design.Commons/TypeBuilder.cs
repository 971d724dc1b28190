/*
 * Creates designer objects by reflection through each type's public parameterless constructor. The
 * trigger's Actions collection is reached through dynamic binding, so this works for any trigger
 * whose Actions member has an Add method that accepts the action.
 */
using System;

namespace Brarera.BehaviorSupport.Design.Commons
{
    public static class TypeBuilder
    {
        public static object CreateBehavior(Type behaviorType)
        {
            return behaviorType.GetConstructor(Type.EmptyTypes).Invoke(null);
        }

        public static object CreateTriggerAction(Type triggerType, Type actionType)
        {
            var trigger = triggerType.GetConstructor(Type.EmptyTypes).Invoke(null);
            var action = actionType.GetConstructor(Type.EmptyTypes).Invoke(null);

            dynamic t = trigger;
            dynamic a = action;

            t.Actions.Add(a);
            return t;
        }
    }
}
