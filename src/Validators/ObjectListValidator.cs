/*
 * Runs one inner validator, built by reflection in the constructor, over every non-null element of
 * an enumerable. Each element gets a result path taken from its own owner chain instead of the
 * parent path. Null input, non-enumerable input and null elements are skipped, and the validator
 * records no result of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ObjectListValidator : Validator
    {
        public ObjectListValidator(Type validatorType, object[] param)
            : this(validatorType, param, string.Empty, false)
        {
        }

        public ObjectListValidator(Type validatorType, object[] param, bool needGetTarget)
            : this(validatorType, param, string.Empty, needGetTarget)
        {
        }
        
        public ObjectListValidator(Type validatorType, object[] param, string ruleset)
            : this(validatorType, param, ruleset, false)
        {
        }

        /// <summary>
        /// Looks up the constructor of validatorType whose parameters accept the runtime types of
        /// param, so each element of param must be non-null; a null or empty param picks the
        /// parameterless constructor.
        /// </summary>
        public ObjectListValidator(Type validatorType, object[] param, string ruleset, bool needGetTarget)
            : base(null, null)
        {
            this._validatorType = validatorType;
            this._param = param;
            this._ruleSet = ruleset;
            this._needGetTarget = needGetTarget;

            Type[] argsTypes = new Type[0];
            if (param != null && param.Length > 0)
            {
                argsTypes = new Type[param.Length];
                for (int i = 0; i != param.Length; ++i)
                {
                    argsTypes[i] = param[i].GetType();
                }
            }
            if (_validatorType != null)
            {
                _validator = _validatorType.GetConstructor(argsTypes).Invoke(param) as Validator;
            }
        }
        
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ObjectListValidator Begin", "VALRELIO.Workflow.Process.Validators");
            object obj = objectToValidate;
            // With needGetTarget set, the owning object passed as currentTarget is enumerated
            // instead of the member value.
            if (this._needGetTarget)
            {
                obj = currentTarget;
            }

            if (obj != null)
            {
                IEnumerable enuObj = obj as IEnumerable;
                if (enuObj != null)
                {
                    foreach (object item in enuObj)
                    {
                        if (item != null)
                        {
                            ValidationURI suburl = new ValidationURI(null, "");
                            IOwnerAware owner = item as IOwnerAware;

                            // The path ignores validationUri and comes from GetObjectPath on the
                            // element's owner chain; an element that is not IOwnerAware gets the
                            // path computed for a null owner.
                            suburl.Key = ProcessValidation.GetObjectPath(owner, "");

                            suburl.Caption = suburl.Key;
                            if (ProcessValidation.ShowResultUriCaption)
                            {
                                suburl.Caption = ProcessValidation.GetObjectPathName(owner, "");
                            }

                            // All elements share the single inner validator built in the
                            // constructor.
                            _validator.Validate(item, suburl, validationResults);
                        }
                    }
                }
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ObjectListValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        private string _ruleSet;
        private Type _validatorType;
        private object[] _param;
        private Validator _validator;
        private bool _needGetTarget;

        protected override string DefaultMessageTemplate
        {
            get { return ""; }
        }
    }
}
