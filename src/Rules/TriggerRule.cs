/*
 * Holds a trigger rule's mode, a lock flag defaulting to true, and an Approval child object.
 * NeedQuery is a boolean view of Mode: any non-empty mode reads as true, and setting it writes
 * "query" or null. The Approval is registered in the constructor and registered again by its
 * setter only when a different instance is assigned.
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    public class TriggerRule : BaseUserRule2
    {
        private string _mode = null;

        private bool _lock = true;

        private Approval _approval = new Approval();

        public TriggerRule()
        {           
            OnProcessObjectFieldChanged(null, _approval, "Approval");
        }

        #region TriggerRule Properties

        public string Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public bool NeedQuery
        {
            get
            {
                // Any non-empty mode makes this true, not only "query".
                if (string.IsNullOrEmpty(Mode))
                {
                    return false;
                }

                return true;
            }

            // Setting false writes null to Mode, erasing whatever mode was set before.
            set
            {
                if (value)
                {
                    Mode = "query";
                }
                else
                {
                    Mode = null;
                }
            }
        }

        public bool Lock
        {
            get { return _lock; }
            set { _lock = value; }
        }

        #endregion

        #region Approval Process Object Properties

        [ProcessObjectValidatorAttribute]
        public Approval Approval
        {
            get { return _approval; }
            set
            {
                if (object.Equals(value, _approval)) return;
                Approval oldValue = _approval;
                _approval = value;
                this.OnProcessObjectFieldChanged(oldValue, value, "Approval");
            }
        }

        #endregion
    }
}
