/*
 * Holds a handler's single operation and reports each real change of it under the name
 * "Operation".
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Operations;

namespace VALRELIO.Workflow.Process.Handlers
{

    public class OperationHandler : Handler
    {
        private ProcessOperation _operation = null;

        [ProcessObjectValidator("", false)]
        public ProcessOperation Operation
        {
            get { return _operation; }
            set
            {
                // object.Equals treats two nulls or the same reference as equal, so assigning the
                // current value again sends no change report.
                if (Equals(value, _operation))
                {
                    return;
                }
                var old = _operation;
                _operation = value;
                this.OnProcessObjectFieldChanged(old, value, "Operation");
            }

        }
    }

}
