/*
 * Builds the "play" expression from process code and data; with neither set it reads
 * play=pc@null@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "play".
    /// </summary>
    public class PlayOperation : ProcessOperation
    {
        public PlayOperation() { _name = "play"; }

        protected override string DoGetExpression()
        {
            return string.Format("play={0}@null@{1}", ProcessIDExpression, DataExpression);
        }

    }
}
