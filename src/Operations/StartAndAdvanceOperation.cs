/*
 * Builds startProcessAndAdvance expressions; its own _name and Name hide the base ones, so the
 * operator name stays in the base field.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    public class StartAndAdvanceOperation : ProcessOperation
    {
        /// <summary>
        /// Sets the operator name that ProcessOperation.Name returns.
        /// </summary>
        public StartAndAdvanceOperation() { base._name = "startProcessAndAdvance"; }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        protected override string DoGetExpression()
        {
            return string.Format("startProcessAndAdvance={0}@{1}@{2}@{3}", ProcessIDExpression, ProcessVersionExpression, NameExpression, DataExpression);
        }

        /// <summary>
        /// Reads the hidden field set through this class's Name; with only Name "n" set the
        /// expression is startProcessAndAdvance=pc@pv@n@''.
        /// </summary>
        public string NameExpression
        {
            get { return DoGetExpression(_name, "''"); }
        }
    }
}
