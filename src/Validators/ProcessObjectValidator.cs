/*
 * Validates a single object with the validator that ValidationFactory builds for its runtime type
 * and ruleset, against the parent URI. A null object is skipped, and a new validator is requested
 * on every call.
 */
using System;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessObjectValidator : Validator
    {
        public ProcessObjectValidator()
            : this(string.Empty, false)
        {
        }

        public ProcessObjectValidator(bool needGetTarget)
            : this(string.Empty, needGetTarget)
        {
        }

        public ProcessObjectValidator(string ruleset)
            : this(ruleset, false)
        {
        }

        public ProcessObjectValidator(string ruleset, bool needGetTarget)
            : base(null, null)
        {
            _ruleSet = ruleset;
            this._needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessObjectValidator Begin", "VALRELIO.Workflow.Process.Validators");
            object obj = objectToValidate;
            // needGetTarget switches the checked object to currentTarget, the object that owns the
            // member.
            if (this._needGetTarget)
            {
                obj = currentTarget;
            }

            if (obj != null)
            {
                Type typeObj = obj.GetType();
                Validator validator = ValidationFactory.CreateValidator(typeObj, _ruleSet);
                validator.Validate(obj, validationUri, validationResults);
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessObjectValidator End", "VALRELIO.Workflow.Process.Validators");
        }
        
        private string _ruleSet;
        private bool _needGetTarget;

        /// <summary>
        /// Empty since only the delegated validator records results.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ""; }
        }
    }
}
