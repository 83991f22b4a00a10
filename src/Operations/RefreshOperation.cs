/*
 * Builds the "refresh" expression from process code and data; unset, it reads refresh=pc@null@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    public class RefreshOperation : ProcessOperation
    {
        public RefreshOperation() { _name = "refresh"; }

        protected override string DoGetExpression()
        {
            return string.Format("refresh={0}@null@{1}", ProcessIDExpression, DataExpression);
        }
    }
}
