/*
 * Holds the process code, version and data shared by operations and turns each into an expression
 * fragment, using a fixed placeholder when the value is null or empty. Subclasses set _name in
 * their constructors and join the fragments in their own DoGetExpression.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    public abstract class ProcessOperation : Operation
    {
        protected string _name;

        private string _processCode;

        private string _processVersion;

        private string _data;

        public string ProcessCode
        {
            get { return _processCode; }
            set { _processCode = value; }
        }
        public string ProcessVersion
        {
            get { return _processVersion; }
            set { _processVersion = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Example: src null or "" with the default "pc" gives "pc"; src "P1" gives "P1". A
        /// whitespace-only value is kept as is.
        /// </summary>
        protected string DoGetExpression(string src, string defaultValue = "''")
        {
            string result;
            if (string.IsNullOrEmpty(src))
            {
                result = defaultValue;
            }
            else
            {
                result = src;
            }
            return result;
        }

        public string ProcessIDExpression
        {
            get { return DoGetExpression(_processCode, "pc"); }
        }

        public string ProcessVersionExpression
        {
            get { return DoGetExpression(_processVersion, "pv"); }
        }

        public string DataExpression
        {
            get { return DoGetExpression(_data, "''"); }
        }

        public string Name
        {
            get { return _name; }
        }
    }
}
