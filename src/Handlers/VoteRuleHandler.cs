/*
 * Hides the inherited Rules with new to attach not-null-or-empty and list validators; the getter
 * returns the base list.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Handlers
{
    /// <summary>
    /// 投票处理器，此处理器可以把任务打开，但不作任何操作
    /// </summary>
    public class VoteRuleHandler : RuleHandler
    {
        [ProcessNotNullOrEmptyValidator(false)]
        [ProcessListValidator(false)]
        public new ProcessList<Rule> Rules
        {
            get { return base.Rules; }
        }

    }

}
