/*
 * Redeclares Rules with new to attach list and not-null-or-empty validators, and adds an InUnit
 * flag that starts false.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Handlers
{
    public class TipsRuleHandler : RuleHandler
    {
        private bool _inUnit = false;
        [ProcessListValidator(false)]
        [ProcessNotNullOrEmptyValidator(false)]
        public new ProcessList<Rule> Rules
        {
            get { return base.Rules; }
        }

        public bool InUnit
        {
            get {
                return _inUnit;
            }
            // The setter stores the value without any change report.
            set{
                _inUnit=value;
            }
        }
    }

}
