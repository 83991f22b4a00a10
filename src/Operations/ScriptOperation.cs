/*
 * Uses the text stored through Expression2 as its expression unchanged, with no placeholders; it
 * can be null, and the process fields are ignored.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    /// <summary>
    /// Operator "script".
    /// </summary>
    public class ScriptOperation : ProcessOperation
    {
        public ScriptOperation() { _name = "script"; }

        private string _expresssion;

        protected override string DoGetExpression()
        {
            return _expresssion;
        }

        public string Expression2
        {
            get { return _expresssion; }
            set { _expresssion = value; }
        }
    }
}
