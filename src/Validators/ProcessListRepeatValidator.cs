/*
 * Reports elements of an enumerable whose values, at one or more dotted property paths, repeat
 * those of an earlier element. Elements are visited in order, and each one adds one entry to a
 * running list: a single value, or a list of values when there are several keys. List positions
 * therefore line up with element positions. A repeat logs one result per offending element,
 * indexed by that element's zero-based position and listing the one-based positions of every
 * earlier match. GetPropertyObj reads the values, and GetPropertyObjDir finds the declaring type
 * whose name is used to look up display names for the caption.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using System.Collections;
using System.Reflection;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessListRepeatValidator : Validator
    {
        /// <summary>
        /// A single key is wrapped in an array, and DoValidate then takes its single-value path.
        /// </summary>
        public ProcessListRepeatValidator(string propertyKey)
            : this(new string[] { propertyKey }, false)
        {
        }

        public ProcessListRepeatValidator(string propertyKey, bool needGetTarget)
            : this(new string[] { propertyKey }, needGetTarget)
        {
        }

        public ProcessListRepeatValidator(string[] propertyKeys)
            : this(propertyKeys, false)
        {
        }

        public ProcessListRepeatValidator(string[] propertyKeys, bool needGetTarget)
            : base(null, null)
        {
            _propertyKeys = propertyKeys;
            this._needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListRepeatValidator Begin", "VALRELIO.Workflow.Process.Validators");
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
                    // listValue holds one entry per visited element, in visiting order.
                    List<object> listValue = new List<object>();
 
                    foreach (object item in enuObj)
                    {
                        try
                        {
                            List<object> listPropertyObj = null;
                            object objPropertyObj = null;
                            bool exist = false;
                            string sameIndex = "";

                            // With one key, matching uses object.Equals on the raw values. Two
                            // nulls match, and a missing property, which is read as an empty
                            // string, matches another missing property or an actual empty string.
                            if (_propertyKeys.Length == 1)
                            {
                                objPropertyObj = GetPropertyObj(item,_propertyKeys[0]);
                                exist = listValue.Contains(objPropertyObj);
                                if (exist)
                                {
                                    // Collects every earlier matching position, one-based and
                                    // comma-prefixed: matches at positions 0 and 2 give ",1,3".
                                    for (int i = 0; i < listValue.Count; ++i)
                                    {
                                        if (object.Equals(listValue[i], objPropertyObj))
                                        {
                                            sameIndex += "," + (i + 1);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With several keys, the values are gathered in key order and
                                // compared position by position with each stored list; a stored
                                // list matches only when all its values are equal.
                                listPropertyObj = new List<object>();
                                for (int i = 0; i < _propertyKeys.Length; ++i)
                                {
                                    listPropertyObj.Add(GetPropertyObj(item,_propertyKeys[i]));
                                }
                                for (int i = 0; i < listValue.Count; ++i)
                                {
                                    List<object> storedValues = listValue[i] as List<object>;
                                    int j = 0;
                                    for (j = 0; j < storedValues.Count; ++j)
                                    {
                                        if (!object.Equals(storedValues[j], listPropertyObj[j]))
                                        {
                                            break;
                                        }
                                    }
                                    // The inner loop reached the end without a mismatch, so every
                                    // key matched this earlier element.
                                    if (j == storedValues.Count)
                                    {
                                        exist = true;
                                        sameIndex += "," + (i + 1);
                                    }
                                }
                            }
                            if (exist)
                            {
                                string caption = "";
                                // The caption joins with "+" the display names of the keys that
                                // have one, such as Name+Code; it stays empty when captions are
                                // off or no name is found.
                                if (ProcessValidation.ShowResultUriCaption)
                                {
                                    for (int i = 0; i != _propertyKeys.Length; ++i)
                                    {
                                        // The lookup key is the declaring type's full name, a dot,
                                        // then the whole property key: a property Name declared on
                                        // Ns.Task gives "Ns.Task.Name".
                                        string nameKey = GetPropertyObjDir(item, _propertyKeys[i]) + "." + _propertyKeys[i];
                                        string keyName = string.IsNullOrEmpty(nameKey) ? "" : ProcessValidationNameResources.GetNameResources(nameKey);
                                        if (!string.IsNullOrEmpty(keyName))
                                        {
                                            caption += "+" + keyName;

                                        }
                                    }
                                    if (caption != "")
                                    {
                                        caption = caption.Substring(1);
                                    }
                                }

                                ValidationURI suburl = new ValidationURI(null, "");
                                validationUri.CloneTo(suburl);

                                // Every earlier element has stored one entry, so this is the
                                // element's own position. The index here is zero-based, while the
                                // positions in sameIndex are one-based.
                                int varIndex = listValue.Count;
                                if (!string.IsNullOrEmpty(suburl.Key))
                                {
                                    suburl.Key += "[" + varIndex + "]";
                                }
                                if (!string.IsNullOrEmpty(suburl.Caption))
                                {
                                    suburl.Caption += "[" + varIndex + "]";
                                }

                                // sameIndex always starts with a comma here, because exist is set
                                // only when an index is appended, so Substring(1) strips that
                                // comma.
                                LogValidationResult(validationResults,
                                    GetMessage(objectToValidate, suburl, 
                                    new string[] { caption, sameIndex.Substring(1) }),
                                    currentTarget, suburl);
                            }
                            // The current element's entry is added only after the comparison, so
                            // an element never matches itself.
                            if (_propertyKeys.Length == 1)
                            {
                                listValue.Add(objPropertyObj);
                            }
                            else
                            {
                                listValue.Add(listPropertyObj);
                            }
                        }
                        catch
                        {
                            // An element whose values cannot be read keeps its position with an
                            // entry that equals no other.
                            listValue.Add(new List<object> { new object() });
                        }
                    }
                }
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListRepeatValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// Follows a dotted path from the element by reflection, so "Data.Code" reads
        /// element.Data.Code; a missing property returns an empty string, and a null part-way
        /// returns null.
        /// </summary>
        private object GetPropertyObj(object element, string propertyKey)
        {
            object objPropertyObj = null;
            string[] strKeyDepth = propertyKey.Split('.');
            for (int j = 0; j < strKeyDepth.Length; ++j)
            {
                if (objPropertyObj == null)
                {
                    objPropertyObj = element;
                }
                PropertyInfo pi = objPropertyObj.GetType().GetProperty(strKeyDepth[j]);
                if (pi == null)
                {
                    return "";
                }
                objPropertyObj = pi.GetValue(objPropertyObj, null);
                if (objPropertyObj == null)
                {
                    break;
                }
            }
            return objPropertyObj;
        }

        /// <summary>
        /// Returns the full name of the type that declares the path's first property and stops
        /// there, so for "Data.Code" it names the type declaring Data; a missing first property
        /// gives an empty string.
        /// </summary>
        private string GetPropertyObjDir(object element, string propertyKey)
        {
            string dir = "";
            object objPropertyObj = null;
            string[] strKeyDepth = propertyKey.Split('.');
            for (int j = 0; j < strKeyDepth.Length; ++j)
            {
                if (objPropertyObj == null)
                {
                    objPropertyObj = element;
                }
                PropertyInfo pi = objPropertyObj.GetType().GetProperty(strKeyDepth[j]);
                if (pi == null)
                {
                    return "";
                }
                if (string.IsNullOrEmpty(dir))
                {
                    dir = pi.DeclaringType.FullName;
                    break;
                }
                objPropertyObj = pi.GetValue(objPropertyObj, null);
                if (objPropertyObj == null)
                {
                    break;
                }
            }
            return dir;
        }

        private string[] _propertyKeys;
        private bool _needGetTarget;

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessListRepeatDefaultMessageTemplate;
            }
        }
    }
}
