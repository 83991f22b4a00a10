/*
 * Builds the "back" expression from process, unit and data; with nothing set it reads
 * back=pc@null@uc@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "back".
    /// </summary>
    public class BackOperation : TaskOperation
    {
        public BackOperation() { _name = "back"; }

        protected override string DoGetExpression()
        {
            return string.Format("back={0}@null@{1}@{2}", ProcessIDExpression, UnitIDExpression, DataExpression);
        }
    }
}
