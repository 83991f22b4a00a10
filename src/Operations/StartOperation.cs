/*
 * Builds the "start" expression from process code, version, name and data; with nothing set it
 * reads start=pc@pv@''@''.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    public class StartOperation : ProcessOperation
    {
        public StartOperation() { _name = "start"; }

        private string _pName;

        public string ProcessName
        {
            get { return _pName; }
            set { _pName = value; }
        }

        protected override string DoGetExpression()
        {
            return string.Format("start={0}@{1}@{2}@{3}", ProcessIDExpression, ProcessVersionExpression, ProcessNameExpression, DataExpression);
        }

        /// <summary>
        /// A null or empty ProcessName becomes '' so the four @-separated slots stay in place.
        /// </summary>
        public string ProcessNameExpression
        {
            get { return DoGetExpression(_pName, "''"); }
        }

    }
}
