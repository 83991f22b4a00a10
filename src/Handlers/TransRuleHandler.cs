/*
 * Hides the inherited Rules with new to attach a list validator; the getter hands back the base
 * list unchanged.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Handlers
{
    /// <summary>
    /// 传递处理器，此处理器所处理的任务可以传递给
    /// </summary>
    public class TransRuleHandler : RuleHandler
    {
        [ProcessListValidator(false)]
        public new ProcessList<Rule> Rules
        {
            get { return base.Rules; }
        }

    }

}
