/*
 * Builds the "abort" expression from process code and data; with nothing set it reads
 * abort=pc@null@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "abort".
    /// </summary>
    public class AbortOperation : TaskOperation
    {
        public AbortOperation() { _name = "abort"; }
        protected override string DoGetExpression()
        {
            return string.Format("abort={0}@null@{1}", ProcessIDExpression, DataExpression);
        }
    }
}
