// Stand-in for the maker's validation runtime (VALRELIO.Runtime.Validation): a small working
// replacement written from the library's calls, not the original.
using System.Collections.Generic;

namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// Where a result belongs: Key is the object path, Caption the readable path.
    /// </summary>
    public class ValidationURI
    {
        public ValidationURI(string key, string caption)
        {
            Key = key;
            Caption = caption;
        }

        public string Key { get; set; }

        public string Caption { get; set; }

        public void CloneTo(ValidationURI target)
        {
            target.Key = Key;
            target.Caption = Caption;
        }
    }

    public class ValidationResult
    {
        public ValidationResult(string message, object target, ValidationURI validationUri)
        {
            Message = message;
            Target = target;
            ValidationUri = validationUri;
        }

        public string Message { get; private set; }

        public object Target { get; private set; }

        public ValidationURI ValidationUri { get; private set; }
    }

    public class ValidationResults
    {
        private List<ValidationResult> _results = new List<ValidationResult>();

        public IEnumerable<ValidationResult> Results
        {
            get { return _results; }
        }

        public bool IsValid
        {
            get { return _results.Count == 0; }
        }

        internal void AddResult(ValidationResult result)
        {
            _results.Add(result);
        }
    }
}
