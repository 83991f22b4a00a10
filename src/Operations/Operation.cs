/*
 * Defines an operation whose Expression text the subclass rebuilds on every read; nothing is
 * cached.
 */
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Operations
{
    public abstract class Operation : ValueChangedNotifier
    {

        protected abstract string DoGetExpression();

        public string Expression
        {
            get {
                return DoGetExpression();
            }
        }
    }
}
