/*
 * Gives a handler a Service that starts as a new instance and reports each replacement under the
 * name "Service".
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Handlers
{

    public class ServiceHandler : Handler
    {
        public ServiceHandler()
        {
            // The field initializer has already run, so this initial report carries the new
            // Service rather than null.
            this.OnProcessObjectFieldChanged(null, _service, "Service");

        }

        private Service _service = new Service();

        [ProcessObjectValidator("", false)]
        public Service Service
        {
            get { return _service; }
            set
            {
                if (Equals(value, _service))
                {
                    return;
                }
                var old = _service;
                _service = value;
                this.OnProcessObjectFieldChanged(old, value, "Service");
            }
        }
    }

}
