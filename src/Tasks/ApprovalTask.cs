/*
 * Extends UserTask with an ApprovalRuleHandler whose Rules list is exposed as ApprovalRules. The
 * handler is registered as a child in the constructor. During Init it is attached as an "after
 * init" listener once the inherited setup has run. The UI and UserRules members only re-expose the
 * base class values under new declarations.
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using System.Xml.Serialization;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 审批任务
    /// </summary>
    public class ApprovalTask : UserTask
    {
        private ApprovalRuleHandler _appRuleHandler = new ApprovalRuleHandler();

        /// <summary>
        /// 审批任务
        /// </summary>
        public ApprovalTask()           
        {
            OnProcessObjectFieldChanged(null, _appRuleHandler, "ApprovalRuleHandler");
        }

        #region UserRule Process Object Properties

        [ProcessObjectValidator]
        public ApprovalRuleHandler ApprovalRuleHandler
        {
            get { return _appRuleHandler; }
        }

        public ProcessList<Rule> ApprovalRules
        {
            get
            {
                return _appRuleHandler.Rules;
            }
        }

        #endregion

        #region Unite Virtual Method

        public override void Init()
        {
            base.Init();

            // Added only after base.Init() returns, so the approval handler comes after UserTask's
            // own init listeners in registration order.
            AddInternalListener("init", "after", ApprovalRuleHandler);
        }

        #endregion

        /// <summary>
        /// 审批任务继承UserTask实现IUISupport，单独实现会报错，先将此重载
        /// </summary>
        [ProcessUIValidator]
        new public UI UI
        {
            get { return base.UI; }
        }


        new public ProcessList<Rule> UserRules
        {
            get
            {
                return base.UserRules;
            }
        }
    }
}
