/*
 * Pairs a listener with a reference string and a ProcessOperation. Replacing the operation with a
 * different instance reports the old and new values through OnProcessObjectFieldChanged, while
 * assigning the same instance reports nothing.
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using System.Xml.Serialization;
using VALRELIO.Workflow.Process.Operations;

namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// 订阅者
    /// </summary>
    public class Subscriber : Listener
    {
        private String _ref;

        /// <summary>
        /// Starts null and is not registered in a constructor; it is first reported when the setter
        /// assigns an operation.
        /// </summary>
        private ProcessOperation _operation;

        public String Ref
        {
            get { return _ref; }
            set { _ref = value; }
        }

        [ProcessObjectValidator]
        public ProcessOperation Operation
        {
            get { return _operation; }
            set
            {
                if (Equals(value, _operation))
                {
                    return;
                }

                ProcessOperation oldValue = _operation;
                _operation = value;
                OnProcessObjectFieldChanged(oldValue, value, "Operation");
            }
        }
    }
}
