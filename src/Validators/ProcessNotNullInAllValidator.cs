/*
 * Checks, by reflection, that a value has at least one property path whose emptiness agrees with
 * the negated flag. A null value logs nothing. An enumerable is walked item by item, and anything
 * else is treated as a one-item list. Each item tries every dotted path in turn, and the first
 * path that meets the check marks the whole value valid, so one passing path on one item is
 * enough. A result is logged only when there was at least one item and none passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessNotNullInAllValidator : Validator
    {
        /// <summary>
        /// Dotted property paths such as "Owner.Code", read one public property per segment from
        /// each item.
        /// </summary>
        private string[] _propertyKeys;
        /// <summary>
        /// False requires a value that is not null, not an empty string and not an empty
        /// collection; true requires a value that is null, an empty string or an empty collection.
        /// </summary>
        private bool _negated;
        /// <summary>
        /// True reads currentTarget instead of objectToValidate.
        /// </summary>
        private bool _needGetTarget;

        public ProcessNotNullInAllValidator(string[] propertyKeys) : this(propertyKeys, false) { }

        public ProcessNotNullInAllValidator(string[] propertyKeys, bool negated) : this(propertyKeys, negated, false) { }

        public ProcessNotNullInAllValidator(string[] propertyKeys, bool negated, bool needGetTarget) : base(null, null)
        {
            _propertyKeys = propertyKeys;
            _negated = negated;
            _needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessNotNullInAllValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object objToValidate = objectToValidate;
            if (_needGetTarget)
            {
                objToValidate = currentTarget;
            }
            if (objToValidate != null)
            {
                IEnumerable objs = null;
                // A string is itself IEnumerable, so a string value is walked char by char rather
                // than wrapped.
                if (objToValidate is IEnumerable)
                {
                    objs = objToValidate as IEnumerable;
                }
                else
                {
                    objs = new List<object> { objToValidate };
                }

                if (objs != null)
                {
                    bool isValid = false;
                    bool hasItems = false;
                    foreach (object objIn in objs)
                    {
                        hasItems = true;
                        // Any exception while reading an item, such as a getter that throws, is
                        // swallowed, so that item simply fails to pass.
                        try
                        {
                            // With an empty key array no item can pass, so any non-empty input is
                            // logged.
                            for (int i = 0; i < _propertyKeys.Length; i++)
                            {
                                string propKey = _propertyKeys[i];
                                object propRef = null;
                                string[] propKeys = propKey.Split('.');
                                for (int keyIndex = 0; keyIndex < propKeys.Length; keyIndex++)
                                {
                                    // propRef is null only on the first segment, because a null
                                    // value further along breaks out below. Each path therefore
                                    // starts from the item itself.
                                    if (propRef == null)
                                    {
                                        propRef = objIn;
                                    }
                                    // Trace for "Owner.Code": the first segment reads Owner from
                                    // the item and the second reads Code from that Owner. A null
                                    // Owner stops the walk and is tested as null.
                                    PropertyInfo prop = (propRef.GetType()).GetProperty(propKeys[keyIndex]);
                                    if (prop == null)
                                    {
                                        // A segment naming no property is tested as null.
                                        propRef = null;
                                        break;
                                    }
                                    propRef = prop.GetValue(propRef, null);
                                    if (propRef == null)
                                    {
                                        break;
                                    }
                                }
                                // An empty value must agree with _negated. With _negated false:
                                // null fails, "" fails, an empty list fails, and "x" passes.
                                bool bValidate = ((propRef == null)
                                            || (propRef is string && (string)propRef == "")
                                            || (propRef != null && (propRef is ICollection) && ((ICollection)(propRef)).Count == 0)) == _negated;
                                // Example with _negated false and keys Name and Owner.Code: Name
                                // "" fails and Owner.Code "U1" passes, so the value is valid.
                                if (bValidate)
                                {
                                    isValid = true;
                                    // This ends only the key loop for this item. Later items are
                                    // still read, but isValid stays true.
                                    break;
                                }
                            }
                        }
                        catch { }
                    }
                    // An empty collection never sets hasItems, so nothing is logged for it.
                    if (hasItems && !isValid)
                    {
                        LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                    }
                }
            }

            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessNotNullInAllValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// The template follows _negated, matching which kind of value was required.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                if (_negated)
                {
                    return ProcessValidationResources.ProcessNonNullNegatedDefaultMessageTemplate;
                }
                return ProcessValidationResources.ProcessNonNullNonNegatedDefaultMessageTemplate;
            }
        }
    }  
}
