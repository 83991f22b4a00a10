/*
 * Hides the inherited Rules with new to attach list and not-null-or-empty validators; the getter
 * returns the base list.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Handlers
{
    /// <summary>
    /// 用户处理器，此处理器适用于那些可以用处理的对象。
    /// </summary>
    public class UserRuleHandler : RuleHandler
    {
        [ProcessListValidator(false)]
        [ProcessNotNullOrEmptyValidator(false)]
        public new ProcessList<Rule> Rules
        {
            get { return base.Rules; }
        }

    }

}
