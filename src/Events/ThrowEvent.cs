/*
 * Describes events that emit a signal. ThrowEvent keeps a ThrowSignalHandler, reports it under
 * "Handler" and registers it for "init"/"after" after base.Init. EndEvent extends it with a
 * terminate flag and a length rule of 0 on output flows. It also overrides DoInitListener to add
 * an EndEventInitHandler.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process.Events
{
	/// <summary>
	/// 抛事件
	/// </summary>
	public class ThrowEvent : EventUnit
	{
        private ThrowSignalHandler _handler = new ThrowSignalHandler();

        public ThrowEvent()
        {
            this.OnProcessObjectFieldChanged(null, _handler, "Handler");
        }

        /// <summary>
        /// Read-only: the Signal object is owned by the handler, and callers change it through the
        /// returned reference.
        /// </summary>
        [ProcessNotNullOrEmptyValidator]
        [ObjectProcessValidator("Name", typeof(ProcessNotNullOrEmptyValidator))]
        [ProcessObjectValidator("")]
        public Signal Signal
        {
            get { return _handler.Signal; }
        }

        public override void Init()
        {
            base.Init();
            this.AddInternalListener("init", "after", _handler);
        }

        new public List<Unit> OutputUnits
        {
            get { return base.OutputUnits; }
        }
	}

	/// <summary>
	/// 结束事件
	/// </summary>
	public class EndEvent : ThrowEvent
	{
		/// <summary>
		/// False by default; read and written only through TerminatProcess in this class.
		/// </summary>
		private bool _terminatProcess = false;

		public bool TerminatProcess
		{
			get { return _terminatProcess; }
			set { _terminatProcess = value; }
		}

        [ProcessListMustLengthRangValidator(MustLengthType.OutputFlow, 0)]
        new public List<Unit> OutputUnits
        {
            get { return base.OutputUnits; }
        }

        /// <summary>
        /// Hides the base property so that only ProcessObjectValidator applies here, without the
        /// not-null checks on ThrowEvent.Signal.
        /// </summary>
        [ProcessObjectValidator("")]
        new public Signal Signal
        {
            get { return base.Signal; }
        }

        /// <summary>
        /// Adds an EndEventInitHandler for "init"/"after" and does not call the base
        /// DoInitListener.
        /// </summary>
        protected override void DoInitListener()
        {
            this.AddInternalListener("init", "after", new EndEventInitHandler());
        }
	}
}
