/*
 * Gives a handler a fixed Signal, created with it and reported once from the constructor; the
 * property has no setter.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Handlers
{
    public class ThrowSignalHandler : Handler
    {
        private Signal _signal = new Signal();
        public ThrowSignalHandler()
        {
            this.OnProcessObjectFieldChanged(null, _signal, "Signal");
        }

        [ProcessObjectValidator("", false)]
        public Signal Signal
        {
            get { return _signal; }
        }

    }
}
