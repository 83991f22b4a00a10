// Stand-in for the maker's validation runtime (VALRELIO.Runtime.Validation): a small working
// replacement written from the library's calls, not the original.
using System;
using System.Globalization;

namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// Checks one value and adds a ValidationResult for each fault it finds.
    /// </summary>
    public abstract class Validator
    {
        private string _messageTemplate;
        private string _tag;

        protected Validator(string messageTemplate, string tag)
        {
            _messageTemplate = messageTemplate;
            _tag = tag;
        }

        /// <summary>
        /// The template given to the constructor, else the validator's default.
        /// </summary>
        public string MessageTemplate
        {
            get { return string.IsNullOrEmpty(_messageTemplate) ? DefaultMessageTemplate : _messageTemplate; }
        }

        protected abstract string DefaultMessageTemplate { get; }

        /// <summary>
        /// Validates target as the root: it is both the value and the current target.
        /// </summary>
        public ValidationResults Validate(object target)
        {
            ValidationResults results = new ValidationResults();
            Validate(target, new ValidationURI("", ""), results);
            return results;
        }

        public void Validate(object target, ValidationURI uri, ValidationResults results)
        {
            DoValidate(target, target, uri, results);
        }

        /// <summary>
        /// Runs the check on a member value, with the object that holds it as current target.
        /// </summary>
        internal void ValidateMember(object value, object currentTarget, ValidationURI uri, ValidationResults results)
        {
            DoValidate(value, currentTarget, uri, results);
        }

        protected abstract void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults);

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, ValidationURI validationUri)
        {
            validationResults.AddResult(new ValidationResult(message, target, validationUri));
        }

        /// <summary>
        /// Formats the template with the value as {0} and the arguments as {1}, {2} and so on.
        /// </summary>
        protected string GetMessage(object objectToValidate, ValidationURI validationUri, params string[] args)
        {
            object[] values = new object[args.Length + 1];
            values[0] = objectToValidate;
            args.CopyTo(values, 1);
            return string.Format(CultureInfo.CurrentCulture, MessageTemplate ?? "", values);
        }
    }
}
