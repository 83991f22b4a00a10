/*
 * Calls a service through a ServiceHandler and checks advance rules before completion. The service
 * handler is registered as a child in the constructor and attached by Init after base
 * initialization. The advance rule handler is attached "before complete" by DoCompleteListener.
 * Init adds a default advance rule when none is configured, before base.Init runs.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 服务任务
    /// </summary>
    public class ServiceTask : TaskUnit
    {
        private ServiceHandler _handler = new ServiceHandler();

        /// <summary>
        /// Unlike the service handler, this handler is not registered through
        /// OnProcessObjectFieldChanged in the constructor, and its property carries no validator
        /// attribute.
        /// </summary>
        private AdvanceRuleHandler _advanceHandler = new AdvanceRuleHandler();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ServiceTask()
        {
            OnProcessObjectFieldChanged(null, _handler, "Handler");
        }

        #region Advance Handler Process Object Properties

        [ProcessObjectValidator]
        public Service Service
        {
            // Read-only: the service object belongs to the handler and cannot be swapped through
            // the task.
            get { return _handler.Service; }
        }

        #endregion

        #region Unit Virtual Methods

        protected override void DoInitListener()
        {
            base.DoInitListener();
        }

        protected override void DoCompleteListener()
        {
            base.DoCompleteListener();
            AddInternalListener("complete", "before", AdvanceRuleHandler);
        }

        public override void Init()
        {
            if (AdvanceRules.Count == 0)
            {
                AdvanceRule r = new AdvanceRule();
                r.Name = "defaultAdvanceRule";
                AdvanceRules.Add(r);
            }

            base.Init();
            AddInternalListener("init", "after", _handler);
        }

        new public List<Unit> OutputUnits
        {
            get
            {
                return base.OutputUnits;
            }
        }

        public AdvanceRuleHandler AdvanceRuleHandler
        {
            get { return _advanceHandler; }
        }

        public ProcessList<Rule> AdvanceRules
        {
            get
            {
                return _advanceHandler.Rules;
            }
        }

        #endregion
    }
}
