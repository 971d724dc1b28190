/*
 * Defines a designer context menu provider that does nothing beyond handing three Silverlight
 * types to its base class.
 */
using Brarera.BehaviorSupport.Design.Commons;
using Brarera.BehaviorSupport.Silverlight.Design.Types;

namespace Brarera.BehaviorSupport.Silverlight.VisualStudio.Design
{
    public class BehaviorPrimarySelectionContextMenuProvider : PrimarySelectionContextMenuProviderBase
    {
        /// <summary>
        /// Passes the behavior, trigger base and trigger action types to the base, in that order.
        /// </summary>
        public BehaviorPrimarySelectionContextMenuProvider()
            : base(SilverlightTypes.BehaviorType,
                SilverlightTypes.TriggerBaseType,
                SilverlightTypes.TriggerActionType)
        {
        }
    }
}
