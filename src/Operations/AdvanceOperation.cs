/*
 * Builds the "advance" expression with the unit code; with nothing set it reads
 * advance=pc@null@uc@''. Result and Remark are not included.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "advance".
    /// </summary>
    public class AdvanceOperation : TaskOperation
    {
        public AdvanceOperation() { _name = "advance"; }

        protected override string DoGetExpression()
        {
            return string.Format("advance={0}@null@{1}@{2}", ProcessIDExpression, UnitIDExpression, DataExpression);
        }
    }
}
