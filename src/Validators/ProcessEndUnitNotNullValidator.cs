/*
 * Checks an integer count. It logs a result when the count is zero or less, or, when the base
 * class's Negated is set, when the count is above zero. Every constructor leads to the
 * two-argument one, which passes the message template to the base and stores whether to read
 * currentTarget instead of objectToValidate. The begin and end log lines share a per-call GUID.
 */
using System;

using VALRELIO.Workflow.Common.Resources;

using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessEndUnitNotNullValidator : ValueValidator
    {
        /// <summary>
        /// True makes DoValidate test currentTarget; the message is still built from
        /// objectToValidate.
        /// </summary>
        private bool _needGetTarget;

        public ProcessEndUnitNotNullValidator() : this(null, false) { }

        public ProcessEndUnitNotNullValidator(bool needGetTarget) : this(null, needGetTarget) { }

        public ProcessEndUnitNotNullValidator(string messageTemplate) : this(messageTemplate, false) { }

        public ProcessEndUnitNotNullValidator(string messageTemplate, bool needGetTarget) : base(messageTemplate, null, false)
        {            
            _needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessEndUnitNotNullValidator Beign", "VALRELIO.Workflow.Process.Validators");

            object objToValidate = objectToValidate;
            if (_needGetTarget)
            {
                objToValidate = currentTarget;
            }
            // The value must be a boxed int for this unboxing cast. With Negated false, 0 gives
            // (true == true), so a result is logged, and 2 gives (false == true) and passes. With
            // Negated true, 2 gives (false == false) and is logged.
            bool result = (((int)objToValidate <= 0) == !Negated);
            if (result)
            {
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
            }

            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessEndUnitNotNullValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// Both templates return the same resource, so Negated changes the test but not the message
        /// text.
        /// </summary>
        protected override string DefaultNegatedMessageTemplate
        {
            get { return ProcessValidationResources.ProcessNonNullEndUnitDefaultMessageTemplate; }
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get { return ProcessValidationResources.ProcessNonNullEndUnitDefaultMessageTemplate; }
        }
    }
}
