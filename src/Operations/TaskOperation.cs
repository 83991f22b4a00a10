/*
 * Adds the unit code, result and remark to a process operation, each with an expression form; an
 * unset unit code becomes "uc", while result and remark become ''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    public abstract class TaskOperation : ProcessOperation
    {
        private string _unitCode;

        private string _result;

        private string _remark;

        /// <summary>
        /// Example: UnitCode "U1" gives "U1"; null or "" gives "uc".
        /// </summary>
        public string UnitIDExpression
        {
            get { return DoGetExpression(_unitCode, "uc"); }
        }

        public string UnitCode
        {
            get { return _unitCode; }
            set { _unitCode = value; }
        }

        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public string ResultExpression
        {
            get { return DoGetExpression(_result, "''"); }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        public string RemarkExpression
        {
            get { return DoGetExpression(_remark, "''"); }
        }
    }

}
