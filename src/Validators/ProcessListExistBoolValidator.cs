/*
 * Checks that at least one element of an enumerable holds a bool, at a dotted property path, equal
 * to a configured value, and records one result when none does. Each element is walked by
 * reflection along the path. An element is treated as not matching when it lacks a property, holds
 * null part-way, or ends in a value that is not a bool, since any exception is swallowed. An empty
 * enumerable, a null input or a non-enumerable input records nothing. When captions are shown, the
 * message argument is the display name of the type that declares the first property found.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using System.Collections;
using System.Reflection;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessListExistBoolValidator : Validator
    {
        public ProcessListExistBoolValidator(string propertyKey,bool existBool)
            : this(propertyKey, existBool, false)
        {
        }

        public ProcessListExistBoolValidator(string propertyKey, bool existBool, bool needGetTarget)
            : base(null, null)
        {
            _propertyKey = propertyKey;
            _existBool = existBool;
            this._needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListExistBoolValidator Begin", "VALRELIO.Workflow.Process.Validators");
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
                    // exist becomes true on the first match and ends the loop; objExist records
                    // that the sequence had any element, so an empty list is never reported.
                    bool exist = false;
                    // pdir is set once, from the first property resolved on any element, and is
                    // kept across later elements.
                    string pdir = "";

                    bool objExist = false;

                    foreach (object item in enuObj)
                    {
                        objExist = true;
                        try
                        {
                            object objPropertyObj = null;
                            // Example: _propertyKey "Data.IsDefault" reads item.Data and then
                            // IsDefault on that value; the split is repeated for each element.
                            string[] strKeyDepth = _propertyKey.Split('.');
                            for (int j = 0; j < strKeyDepth.Length; ++j)
                            {
                                // objPropertyObj is null only before the first segment here, so
                                // this seeds the walk with the element itself.
                                if (objPropertyObj == null)
                                {
                                    objPropertyObj = item;
                                }

                                PropertyInfo pi = objPropertyObj.GetType().GetProperty(strKeyDepth[j]);
                                if (pi == null)
                                {
                                    // An element without the property does not match.
                                    objPropertyObj = null;
                                    break;
                                }
                                if (string.IsNullOrEmpty(pdir))
                                {
                                    pdir = pi.DeclaringType.FullName;
                                }
                                objPropertyObj = pi.GetValue(objPropertyObj, null);
                                if (objPropertyObj == null)
                                {
                                    // A null part-way stops the walk, and the element is skipped
                                    // below as not matching.
                                    break;
                                }
                            }
                            if (objPropertyObj == null)
                            {
                                continue;
                            }
                            // Unboxing throws when the final value is not a bool; the empty catch
                            // then moves on to the next element.
                            bool b = (bool)objPropertyObj;
                            if (b == _existBool)
                            {
                                exist = true;
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (objExist && !exist)
                    {
                        // The only placeholder gets the declaring type's display name, or an empty
                        // string when no property was ever found or captions are turned off.
                        LogValidationResult(validationResults,
                            GetMessage(objectToValidate, validationUri, 
                                new string[] { (string.IsNullOrEmpty(pdir) || !ProcessValidation.ShowResultUriCaption) ? 
                                              "":ProcessValidationNameResources.GetNameResources(pdir)}),
                            currentTarget, validationUri);
                    }
                }
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListExistBoolValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        private string _propertyKey;
        private bool _existBool;
        private bool _needGetTarget;

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessListExistBoolDefaultMessageTemplate;
            }
        }
    }
}
