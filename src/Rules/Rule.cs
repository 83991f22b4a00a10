/*
 * Defines the base rule, with an id, a name and a condition that starts as true, and an approval
 * rule that adds an Approval object. Owned sub-objects are announced through
 * OnProcessObjectFieldChanged when created or replaced, with null as the old value on creation.
 * Validators report problems under the rule's Name.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    public class Rule : ValueChangedNotifier
    {
        private string _id;
        private string _name;
        private Condition _condition = new Condition("true");

        public Rule()
        {
            OnProcessObjectFieldChanged(null, _condition, "Condition");
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProcessNotNullOrEmptyValidator()]
        public string Name
        {
            get { return _name; }
            set 
            {
                // Assigning the same name again does nothing.
                if (value == _name)
                {
                   return;
                }

                _name = value; 
            }
        }

        [ProcessObjectValidator()]
        [ProcessNotNullOrEmptyValidator()]
        public Condition Condition
        {
            get { return _condition; }
        }

        /// <summary>
        /// Subclasses override this to supply Condition2; the base returns the constant true.
        /// </summary>
        protected virtual string DoGetCondition2()
        {
            return "true";
        }

        public string Condition2
        {
            get { return DoGetCondition2(); }
        }

        public override string GetValidatorName()
        {
            return Name;
        }
    }

    public class ApprovalRule : Rule
    {

        Approval _approval = new Approval();

        public ApprovalRule()
        {
            OnProcessObjectFieldChanged(null, _approval, "Approval");
        }

        [ProcessObjectValidator()]
        public Approval Approval
        {
            get { return _approval; }
            set
            {
                // Assigning an equal value is ignored, so the notification fires only on an actual
                // change and carries both the old and the new approval.
                if (object.Equals(value, _approval)) return;
                Approval oldValue = _approval;
                _approval = value;
                this.OnProcessObjectFieldChanged(oldValue, value, "Approval");
            }
        }
    }

}
