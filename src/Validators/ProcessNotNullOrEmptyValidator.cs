using System;
using System.Collections;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// Validates that an object reference or string is not null (<see langword="null"/> in C#, 
    /// <b>Nothing</b> in Visual Basic .NET) or an empty string.
    /// </summary>
    public class ProcessNotNullOrEmptyValidator : ValueValidator
    {
        public ProcessNotNullOrEmptyValidator()
            : this(false, null, false)
        {
        }


        public ProcessNotNullOrEmptyValidator(bool needGetTarget)
            : this(false, null, needGetTarget)
        {
        }

        public ProcessNotNullOrEmptyValidator(bool needGetTarget, bool negated)
            : this(negated, null, needGetTarget)
        {
        }

        public ProcessNotNullOrEmptyValidator(string messageTemplate)
            : this(false, messageTemplate, false)
        {
        }

        public ProcessNotNullOrEmptyValidator(string messageTemplate,bool needGetTarget)
            : this(false, messageTemplate,needGetTarget)
        {
        }

        public ProcessNotNullOrEmptyValidator(bool negated, string messageTemplate)
            : this(negated, messageTemplate, false)
        {
        }

        public ProcessNotNullOrEmptyValidator(bool negated, string messageTemplate, bool needGetTarget)
            : base(messageTemplate, null, negated)
        {
            _needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessNotNullOrEmptyValidator Begin", "VALRELIO.Workflow.Process.Validators");
            object obj = objectToValidate;
            if (this._needGetTarget)
            {
                obj = currentTarget;
            }

            // A false bool always fails, whatever Negated is set to. Otherwise the value fails
            // when its emptiness equals !Negated, so in the plain case null, "" and an empty
            // collection fail, and in the negated case any other value fails.
            if (
                (obj is bool && !(bool)obj) || 
                (((null == obj) || 
                ((obj is string) && (((string)obj) == "")) || 
                (obj != null && obj is ICollection && !(((ICollection)obj).Count > 0))) == !Negated)
                )
            {
                // The message is built from objectToValidate even when currentTarget was the value
                // checked.
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri, new string[0]), currentTarget, validationUri);
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessNotNullOrEmptyValidator End", "VALRELIO.Workflow.Process.Validators");
        }
        private bool _needGetTarget;

        protected override string DefaultNegatedMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessNonNullNegatedDefaultMessageTemplate;
            }
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessNonNullNonNegatedDefaultMessageTemplate ?? string.Empty;
            }
        }
    }
}
