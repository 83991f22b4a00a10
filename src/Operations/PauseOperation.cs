/*
 * Builds the "pause" expression from process code and data; with neither set it reads
 * pause=pc@null@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "pause".
    /// </summary>
    public class PauseOperation : ProcessOperation
    {
        public PauseOperation() { _name = "pause"; }

        protected override string DoGetExpression()
        {
            return string.Format("pause={0}@null@{1}", ProcessIDExpression, DataExpression);
        }
    }
}
