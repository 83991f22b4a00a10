/*
 * Describes a start event: a catch event whose input units carry a length rule of 0 on input
 * flows.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process.Events
{
    /// <summary>
    /// 开始事件
    /// </summary>
    public class StartEvent : CatchEvent
    {
        [ProcessListMustLengthRangValidator(MustLengthType.InputFlow, 0)]
        new public List<Unit> InputUnits
        {
            get { return base.InputUnits; }
        }

        /// <summary>
        /// This re-declaration carries only the signal list attribute, without the InputTransitions
        /// pairing on CatchEvent.Signal.
        /// </summary>
        [ProcessSingnalNotInListValidator(false)]
        new public string Signal
        {
            get { return base.Signal; }
            set { base.Signal = value; }
        }
    }
}
