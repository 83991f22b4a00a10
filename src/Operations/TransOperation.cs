/*
 * Builds the "trans" expression from process, unit and data; with nothing set it reads
 * trans=pc@null@uc@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "trans".
    /// </summary>
    public class TransOperation : TaskOperation
    {
        public TransOperation() { _name = "trans"; }

        protected override string DoGetExpression()
        {
            return string.Format("trans={0}@null@{1}@{2}", ProcessIDExpression, UnitIDExpression, DataExpression);
        }
    }
}
