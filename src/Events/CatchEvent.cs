/*
 * Describes an event unit that waits for a signal, holding the signal name in its own
 * CatchSignalHandler. The constructor reports the handler under "Handler", and Init registers the
 * same handler as an "init"/"after" internal listener once base initialization has run.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process.Events
{
    /// <summary>
    /// 抛事件活动接收事件
    /// </summary>
    public class CatchEvent : EventUnit
    {
        private CatchSignalHandler _handler = new CatchSignalHandler();

        public CatchEvent()
        {
            this.OnProcessObjectFieldChanged(null, _handler, "Handler");
        }

        /// <summary>
        /// The attribute pairs Signal with InputTransitions under the Mutex rule; the value itself
        /// is kept in the handler, not in this class.
        /// </summary>
        [SameNullOrNotNullValidator("InputTransitions", "Signal", SameNullOrNotNullType.Mutex, SameNullOrNotNullThen.FormerPropertyNullThen, true)]
        [ProcessSingnalNotInListValidator(false)]
        public string Signal
        {
            get { return _handler.Signal; }
            set { _handler.Signal = value; }
        }

        public override void Init()
        {
            // Base initialization runs first, so the handler is added after whatever listeners
            // base.Init sets up.
            base.Init();
            this.AddInternalListener("init", "after", _handler);
        }

        new public List<Unit> InputUnits
        {
            get { return base.InputUnits; }
        }
    }
}
