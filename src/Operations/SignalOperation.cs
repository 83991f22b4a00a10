/*
 * Builds the "signal" expression from process code and data; with neither set it reads
 * signal=pc@null@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "signal".
    /// </summary>
    public class SignalOperation : ProcessOperation
    {
        public SignalOperation() { _name = "signal"; }

        protected override string DoGetExpression()
        {
            return string.Format("signal={0}@null@{1}", ProcessIDExpression, DataExpression);
        }
    }
}
