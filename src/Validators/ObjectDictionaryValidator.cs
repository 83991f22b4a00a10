/*
 * Validates the keys, the values or both of a dictionary by handing each entry to an inner
 * validator, and builds a result path for each entry so that errors point at it. The constructors
 * fix the mode. They either build one inner validator by reflection from a type and an argument
 * array, or leave it null. When it is null, DoValidate asks ValidationFactory for a validator that
 * matches each key's or value's runtime type under the stored ruleset. DoValidate adds no result
 * of its own: every result comes from the inner validators. Inputs that are null or not an
 * IDictionary pass with nothing recorded.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ObjectDictionaryValidator : Validator
    {
        /// <summary>
        /// Shorthand constructor: ruleset defaults to an empty string and needGetTarget to false.
        /// </summary>
        public ObjectDictionaryValidator(DictionaryValidatorType dictionaryType, Type validatorType, object[] param)
            : this(dictionaryType, validatorType, param, string.Empty, false)
        {
        }

        public ObjectDictionaryValidator(DictionaryValidatorType dictionaryType, Type validatorType, object[] param, bool needGetTarget)
            : this(dictionaryType, validatorType, param, string.Empty, needGetTarget)
        {
        }
        
        public ObjectDictionaryValidator(DictionaryValidatorType dictionaryType, Type validatorType, object[] param, string ruleset)
            : this(dictionaryType, validatorType, param, ruleset, false)
        {
        }

        /// <summary>
        /// Stores the settings and, when validatorType is given, builds the inner validator once,
        /// so every entry of every later call reuses that same instance.
        /// </summary>
        public ObjectDictionaryValidator(DictionaryValidatorType dictionaryType, Type validatorType, object[] param, string ruleset, bool needGetTarget)
            : base(null, null)
        {
            this._ruleSet = ruleset;
            this._dictionaryType = dictionaryType;
            this._validatorType = validatorType;
            this._param = param;
            this._needGetTarget = needGetTarget;

            // The constructor is chosen by the runtime types of param, so each element of param
            // must be non-null; for example param { "abc", 5 } looks for a public constructor
            // accepting (String, Int32), and a null or empty param selects the parameterless one.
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
                // If the built object is not a Validator, the as-cast leaves _validator null and
                // DoValidate falls back to the per-type factory path.
                _validator = _validatorType.GetConstructor(argsTypes).Invoke(param) as Validator;
            }
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            // A fresh GUID tags this call's Begin and End log lines so the two can be paired in
            // the log.
            Guid guid = Guid.NewGuid();
            string doValidateGuid = guid.ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ObjectDictionaryValidator Begin", "VALRELIO.Workflow.Process.Validators");
            object obj = objectToValidate;
            // With needGetTarget set, the check runs on currentTarget, the object that owns the
            // member, instead of the member value.
            if (this._needGetTarget)
            {
                obj = currentTarget;
            }

            if (obj != null)
            {
                IDictionary dicObj = obj as IDictionary;
                if (dicObj != null)
                {
                    foreach (object key in dicObj.Keys)
                    {
                        string doValidateDicObjGuid = Guid.NewGuid().ToString();
                        ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ObjectDictionaryValidator_0 Begin", "VALRELIO.Workflow.Process.Validators");
                        // Each entry gets its own URI object, so the parent's path is never
                        // altered.
                        ValidationURI suburl = new ValidationURI(null, "");

                        if (_dictionaryType == DictionaryValidatorType.Key
                            || _dictionaryType == DictionaryValidatorType.KeyAndValue)
                        {
                            // Key mode extends a copy of the parent path with an indexer built
                            // from the key's ToString: a string key "a" turns Tasks into
                            // Tasks["a"], a key 3 turns it into Tasks[3]; an empty Key or Caption
                            // stays empty.
                            validationUri.CloneTo(suburl);
                            if (!string.IsNullOrEmpty(suburl.Key))
                            {
                                if (key is string)
                                {
                                    suburl.Key += "[\"" + key + "\"]";
                                }
                                else
                                {
                                    suburl.Key += "[" + key + "]";
                                }
                            }
                            if (!string.IsNullOrEmpty(suburl.Caption))
                            {
                                if (key is string)
                                {
                                    suburl.Caption += "[\"" + key + "\"]";
                                }
                                else
                                {
                                    suburl.Caption += "[" + key + "]";
                                }
                            }

                            if (_validator == null)
                            {
                                // Without a configured validator, one is created for each key from
                                // its runtime type and the ruleset, on every call.
                                Validator val = ValidationFactory.CreateValidator(key.GetType(), _ruleSet);
                                val.Validate(key, suburl, validationResults);
                            }
                            else
                            {
                                _validator.Validate(key, suburl, validationResults);
                            }
                        }
                        if (_dictionaryType == DictionaryValidatorType.Value
                            || _dictionaryType == DictionaryValidatorType.KeyAndValue)
                        {
                            // Value mode does not append to the parent path: it rebuilds the path
                            // from the value's owner chain, and in KeyAndValue mode it overwrites
                            // the key path set above; a value that is not IOwnerAware is passed on
                            // as null.
                            IOwnerAware owner = dicObj[key] as IOwnerAware;
                            suburl.Key = ProcessValidation.GetObjectPath(owner, "");

                            // The caption copies the path unless ShowResultUriCaption asks for the
                            // display-name form.
                            suburl.Caption = suburl.Key;
                            if (ProcessValidation.ShowResultUriCaption)
                            {
                                suburl.Caption = ProcessValidation.GetObjectPathName(owner, "");
                            }

                            if (_validator == null)
                            {
                                // The validator is chosen by the value's runtime type, so a
                                // dictionary with values of mixed types is checked type by type.
                                Validator val = ValidationFactory.CreateValidator(dicObj[key].GetType(), _ruleSet);
                                val.Validate(dicObj[key], suburl, validationResults);
                            }
                            else
                            {
                                _validator.Validate(dicObj[key], suburl, validationResults);
                            }
                        }

                        ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ObjectDictionaryValidator_0 End", "VALRELIO.Workflow.Process.Validators");
                    }
                }
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ObjectDictionaryValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// Settings captured by the constructor; _ruleSet matters only on the factory path used
        /// when no inner validator was built.
        /// </summary>
        private string _ruleSet;
        private Type _validatorType;
        private object[] _param;
        private Validator _validator;
        private DictionaryValidatorType _dictionaryType;
        private bool _needGetTarget;

        /// <summary>
        /// Empty because this validator only forwards to inner validators and logs no message
        /// itself.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return ""; }
        }

    }

}
