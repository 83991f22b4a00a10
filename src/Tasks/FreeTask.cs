/*
 * Builds a task from a UI, a user rule handler, an advance rule handler and a back rule handler,
 * each registered as a child object in the constructor and each owning its rule list. Init first
 * makes sure every list holds a rule, adding named defaults where one is empty, and only then runs
 * the base initialization. DoInitListener attaches an init handler and the user rule handler after
 * init. DoCompleteListener attaches the advance and then the back rule handler before completion.
 * GetUI returns the same UI instance as the UI property.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 自由任务
    /// </summary>
    public class FreeTask : TaskUnit, IUISupport
    {
        private UI _ui = new UI();

        private UserRuleHandler _userRuleHandler = new UserRuleHandler();

        private AdvanceRuleHandler _advanceRuleHandler = new AdvanceRuleHandler();

        private BackRuleHandler _backRuleHandler = new BackRuleHandler();

        /// <summary>
        /// 自由任务
        /// </summary>
        public FreeTask()
        {
            OnProcessObjectFieldChanged(null, _ui, "UI");

            OnProcessObjectFieldChanged(null, _userRuleHandler, "UserRuleHandler");

            OnProcessObjectFieldChanged(null, _advanceRuleHandler, "AdvanceRuleHandler");

            OnProcessObjectFieldChanged(null, _backRuleHandler, "BackRuleHandler");
        }

        [ProcessUIValidator]
        public UI UI
        {
            get { return _ui; }
        }


        #region UserRule Process Object Properties

        /// <summary>
        /// 实现ListenerHandlerSupport，自定义规则用
        /// </summary>
        [ProcessObjectValidator]
        public UserRuleHandler UserRuleHandler
        {
            get { return _userRuleHandler; }
        }

        public ProcessList<Rule> UserRules
        {
            get
            {
                return _userRuleHandler.Rules;
            }
        }

        #endregion

        #region Unite Virtual Method

        protected override void DoCompleteListener()
        {
            base.DoCompleteListener();
            AddInternalListener("complete", "before", AdvanceRuleHandler);
            AddInternalListener("complete", "before", BackRuleHandler);
        }

        /// <summary>
        /// base.DoInitListener is not called here; FreeTaskInitHandler is added before
        /// UserRuleHandler, so they are registered in that order.
        /// </summary>
        protected override void DoInitListener()
        {            
            AddInternalListener("init", "after", new FreeTaskInitHandler());
            AddInternalListener("init", "after", UserRuleHandler);
        }      

        /// <summary>
        /// Defaults are added before base.Init() so base initialization runs with non-empty lists.
        /// Each check is independent, so a task configured with only advance rules still gets a
        /// default back rule and a default user rule.
        /// </summary>
        public override void Init()
        {
            if (BackRules.Count == 0)
            {
                BackRule r = new BackRule();
                r.Name = "defaultBackRule";
                BackRules.Add(r);
            }

            if (AdvanceRules.Count == 0)
            {
                AdvanceRule r = new AdvanceRule();
                r.Name = "defaultAdvanceRule";
                AdvanceRules.Add(r);
            }

            // The default user rule gets exactly one executor, whose value is the expression
            // string "getDefTaskExecutors()".
            if (UserRules.Count == 0)
            {
                UserRule r = new UserRule();
                r.Name = "defaultUserRule";
                Executor e = new Executor();
                e.Value = "getDefTaskExecutors()";
                r.Executors.Add(e);
                UserRules.Add(r);
            }

            base.Init();
        }

        #endregion

        #region AdvanceRule Process Object Properties

        [ProcessObjectValidator]
        public AdvanceRuleHandler AdvanceRuleHandler
        {
            get { return _advanceRuleHandler; }
        }

        public ProcessList<Rule> AdvanceRules
        {
            get
            {
                return _advanceRuleHandler.Rules;
            }
        }

        #endregion

        #region BackRule Process Object Properties

        [ProcessObjectValidator]
        public BackRuleHandler BackRuleHandler
        {
            get { return _backRuleHandler; }
        }

        public ProcessList<Rule> BackRules
        {
            get
            {
                return _backRuleHandler.Rules;
            }
        }

        #endregion

        /// <summary>
        /// Re-exposes the inherited OutputUnits under a new public declaration; the returned list
        /// is the base one.
        /// </summary>
        new public List<Unit> OutputUnits
        {
            get
            {
                return base.OutputUnits;
            }
        }

        public UI GetUI()
        {
            return _ui;
        }
    }
}
