/*
 * Hides the inherited Rules property with new only to attach a list validator and a
 * not-null-or-empty validator; the getter returns the base list.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Handlers
{

    /// <summary>
    /// 审批处理器，此处理器中的每个对象都对应一个审批值
    /// </summary>
    public class ApprovalRuleHandler : RuleHandler
    {
        [ProcessListValidator(false)]
        [ProcessNotNullOrEmptyValidator(false)]
        public new ProcessList<Rule> Rules
        {
            get { return base.Rules; }
        }

    }
}
