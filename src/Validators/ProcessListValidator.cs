/*
 * Validates every non-null element of an enumerable with the validator that ValidationFactory
 * builds for the element's runtime type and the stored ruleset. Results are written against the
 * parent URI unchanged, so they carry no element index. Null input, non-enumerable input and null
 * elements are skipped.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using System.Collections;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessListValidator : Validator
    {
        public ProcessListValidator()
            : this(string.Empty, false)
        {
        }

        public ProcessListValidator(bool needGetTarget)
            : this(string.Empty, needGetTarget)
        {
        }

        public ProcessListValidator(string ruleset)
            : this(ruleset, false)
        {
        }

        public ProcessListValidator(string ruleset, bool needGetTarget)
            : base(null, null)
        {
            _ruleSet = ruleset;
            this._needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListValidator Begin", "VALRELIO.Workflow.Process.Validators");
            object obj = objectToValidate;
            if (this._needGetTarget)
            {
                obj = currentTarget;
            }

            if (obj != null)
            {
                IEnumerable enuObj = obj as IEnumerable;
                if (enuObj != null)
                {
                    // The cache lives only for this call: each distinct element type gets one
                    // factory validator per call, so ten elements of two types create two
                    // validators.
                    Dictionary<Type, Validator> validatorsByType = new Dictionary<Type, Validator>();
                    foreach (object item in enuObj)
                    {
                        if (item != null)
                        {
                            Type typeObj = item.GetType();
                            Validator validator;
                            if (!validatorsByType.TryGetValue(typeObj, out validator))
                            {
                                validator = ValidationFactory.CreateValidator(typeObj, _ruleSet);
                                validatorsByType.Add(typeObj, validator);
                            }
                            validator.Validate(item, validationUri, validationResults);
                        }
                    }
                }
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListValidator End", "VALRELIO.Workflow.Process.Validators");
        }
        
        private string _ruleSet;
        private bool _needGetTarget;

        /// <summary>
        /// Empty because this validator records nothing itself.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ""; }
        }
    }
}
