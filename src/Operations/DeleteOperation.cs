/*
 * Builds the "delete" expression from process code and data; with neither set it reads
 * delete=pc@null@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "delete".
    /// </summary>
    public class DeleteOperation : ProcessOperation
    {
        public DeleteOperation() { _name = "delete"; }

        protected override string DoGetExpression()
        {
            return string.Format("delete={0}@null@{1}", ProcessIDExpression, DataExpression);
        }
    }
}
