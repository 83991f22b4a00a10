/*
 * ProcessRange is a node container whose start-rule handler is a CallActivityRuleHandler.
 * CallActivityRules therefore exposes that handler's rule list. Init makes sure the list holds at
 * least one rule before base initialization runs.
 */
using System.Xml.Serialization;

using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process
{
    public class ProcessRange : ProcessNodeContainer
    {
        #region 构造函数 ...
        public ProcessRange()
        {
            IgnoreObjectPathName = true;
        }

        #endregion

        protected override StartRuleHandler DoCreateStartRuleHandler()
        {
            // The CallActivityRuleHandler property casts StartRuleHandler to this type, so this
            // override and that cast must change together.
            return new CallActivityRuleHandler();
        }

        #region public 属性...

        /// <summary>
        /// 执行人规则集，与执行人类型共同使用
        /// </summary>
        public ProcessList<Rule> CallActivityRules
        {
            get { return CallActivityRuleHandler.Rules; }
        }

        public CallActivityRuleHandler CallActivityRuleHandler
        {
            get { return (CallActivityRuleHandler)StartRuleHandler; }
        }
        #endregion

        public override void Init()
        {
            // An empty rule list gets one rule named "defaultCallActivityRule" before base.Init
            // runs. Calling Init again adds nothing, because Count is then at least 1.
            if (CallActivityRules.Count == 0)
            {
                CallActivityRule rule = new CallActivityRule();
                rule.Name = "defaultCallActivityRule";
                CallActivityRules.Add(rule);
            }
            base.Init();
        }
    }
}
