/*
 * Hides the inherited Rules with new to attach a list validator; the getter returns the base list.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Handlers
{
    public class NoticeRuleHandler : RuleHandler
    {
        [ProcessListValidator(false)]
        public new ProcessList<Rule> Rules
        {
            get { return base.Rules; }
        }
    }

}
