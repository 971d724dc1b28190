/*
 * Hands the shared primary-selection context menu provider base three Interactivity types:
 * Behavior, TriggerBase and TriggerAction.
 */
using System.Windows.Interactivity;
using Brarera.BehaviorSupport.Design.Commons;

namespace Brarera.BehaviorSupport.VisualStudio.Design
{
    public class BehaviorPrimarySelectionContextMenuProvider : PrimarySelectionContextMenuProviderBase
    {
        public BehaviorPrimarySelectionContextMenuProvider()
            : base(typeof(Behavior), typeof(TriggerBase), typeof(TriggerAction))
        {
        }
    }
}
