/*
 * Trigger is a BaseTrigger that owns a single TriggerRuleHandler. The handler is created with the
 * instance and reported to the field-change hook under "TriggerRuleHandler". TriggerRules returns
 * that handler's Rules list, so rules added through either property land in the same list.
 */
using System.Diagnostics;
using System.Xml.Serialization;

using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// 触发器类 主要用于配置节点的激发规则
    /// </summary>
    public class Trigger : BaseTrigger
    {
        #region private fields ...
        /// <summary>
        /// Never reassigned, so TriggerRules and TriggerRuleHandler always refer to this one
        /// instance.
        /// </summary>
        private TriggerRuleHandler _triggerRuleHandler = new TriggerRuleHandler();

        #endregion

        #region 构造函数 ...
        public Trigger()
        {
            OnProcessObjectFieldChanged(null, _triggerRuleHandler, "TriggerRuleHandler");
        }
        #endregion
        #region public 属性...

        /// <summary>
        /// 激发规则集
        /// </summary>
        public ProcessList<Rule> TriggerRules
        {
            get { return _triggerRuleHandler.Rules; }
        }

        /// <summary>
        /// 激发配置
        /// </summary>
        public TriggerRuleHandler TriggerRuleHandler
        {
            get { return _triggerRuleHandler; }
        }
        #endregion
    }
}
