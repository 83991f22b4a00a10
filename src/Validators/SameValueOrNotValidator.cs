/*
 * Checks that two values reached by dotted property paths are equal, or that they differ.
 * DoValidate walks each path by reflection from the chosen root and compares the two end values
 * with Object.Equals according to _sameValueType. It logs one result against the incoming
 * ValidationURI when the check fails. Empty strings and collections are compared as they are and
 * not folded into null, so "" and null count as different. Message captions are resource names
 * built from each path's first declaring type plus the configured path.
 */
using System;
using VALRELIO.Runtime.Validation;
using System.Reflection;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断两个属性相同或不相同的验证器
    /// </summary>
    public class SameValueOrNotValidator : Validator
    {
        private string _propertyKey0;
        private string _propertyKey1;
        /// <summary>
        /// Same or NotSame; defaults to Same.
        /// </summary>
        private SameValueType _sameValueType;
        /// <summary>
        /// Used only by NotSame: when false, two null values pass as different; defaults to true,
        /// where two nulls fail NotSame.
        /// </summary>
        private bool _nullIsSame;
        /// <summary>
        /// When true, both paths start from currentTarget instead of objectToValidate.
        /// </summary>
        private bool _needGetTarget;

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        public SameValueOrNotValidator(string propertyKey0, string propertyKey1)
            : this(propertyKey0, propertyKey1, SameValueType.Same)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        /// <param name="sameValueType"></param>
        public SameValueOrNotValidator(string propertyKey0, string propertyKey1, SameValueType sameValueType)
            : this(propertyKey0, propertyKey1, sameValueType, true)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        /// <param name="sameValueType"></param>
        /// <param name="nullIsSame"></param>
        public SameValueOrNotValidator(string propertyKey0, string propertyKey1, SameValueType sameValueType, bool nullIsSame)
            : this(propertyKey0, propertyKey1, sameValueType, nullIsSame, false)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        /// <param name="sameValueType"></param>
        /// <param name="nullIsSame"></param>
        public SameValueOrNotValidator(string propertyKey0, string propertyKey1, SameValueType sameValueType, bool nullIsSame, bool needGetTarget)
            : base(null, null)
        {
            this._propertyKey0 = propertyKey0;
            this._propertyKey1 = propertyKey1;
            this._sameValueType = sameValueType;
            this._nullIsSame = nullIsSame;
            this._needGetTarget = needGetTarget;
        }

        /// <summary>
        /// 执行验证
        /// </summary>
        /// <param name="objectToValidate">被验证对象</param>
        /// <param name="currentTarget">当前对象</param>
        /// <param name="validationUri">验证URI</param>
        /// <param name="validationResults">要返回的记录并包含验证结果</param>
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string sGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(sGuid + " SameValueOrNotValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }

            // A null root produces no result.
            if (target != null)
            {
                // true means the pair passes; a result is logged only if it stays false.
                bool isNext = false;
                object tempObj0 = null;
                object tempObj1 = null;
                // Each path is split on dots and read one property per segment, and the second
                // walk starts again from the root.
                string[] propertyKeyNames0 = _propertyKey0.Split(new char[] { '.' });
                string[] propertyKeyNames1 = _propertyKey1.Split(new char[] { '.' });
                string key0FullName = "";
                string key1FullName = "";
                for (int i = 0; i < propertyKeyNames0.Length; i++)
                {
                    if (tempObj0 == null)
                    {
                        tempObj0 = target;
                    }
                    PropertyInfo pi = tempObj0.GetType().GetProperty(propertyKeyNames0[i]);
                    if (pi == null)
                    {
                        // A segment naming no public property ends validation with no result and
                        // no End log line.
                        return;
                    }
                    if (String.IsNullOrEmpty(key0FullName))
                    {
                        key0FullName = pi.DeclaringType.FullName;
                    }
                    tempObj0 = pi.GetValue(tempObj0, null);
                    if (tempObj0 == null)
                    {
                        // A null part way down leaves the value null and stops the walk.
                        break;
                    }
                }
                // E.g. path "Start.Name" whose Start property is declared on type T yields the
                // resource key "T.Start.Name".
                key0FullName = key0FullName + "." + this._propertyKey0;
                for (int i = 0; i < propertyKeyNames1.Length; i++)
                {
                    if (tempObj1 == null)
                    {
                        tempObj1 = target;
                    }
                    PropertyInfo pi = tempObj1.GetType().GetProperty(propertyKeyNames1[i]);
                    if (pi == null)
                    {
                        return;
                    }
                    if (String.IsNullOrEmpty(key1FullName))
                    {
                        key1FullName = pi.DeclaringType.FullName;
                    }
                    tempObj1 = pi.GetValue(tempObj1, null);
                    if (tempObj1 == null)
                    {
                        break;
                    }
                }
                key1FullName = key1FullName + "." + this._propertyKey1;

                switch (this._sameValueType)
                {
                    default:
                    case SameValueType.Same:
                        // Object.Equals treats two nulls as equal and otherwise defers to the
                        // value's Equals, so a boxed int 1 and a boxed long 1 are not equal and
                        // fail Same.
                        if (Object.Equals(tempObj0, tempObj1))
                        {
                            isNext = true;
                        }
                        break;
                    case SameValueType.NotSame:
                        // E.g. "a" against "b" passes and "a" against "a" logs. Null against null
                        // logs unless _nullIsSame is false, in which case the first clause lets it
                        // pass.
                        if ((!this._nullIsSame && tempObj0 == null && tempObj1 == null) || !Object.Equals(tempObj0, tempObj1))
                        {
                            isNext = true;
                        }
                        break;
                }
                if (!isNext)
                {
                    // Captions are resource names when ShowResultUriCaption is on, and empty
                    // strings otherwise.
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri,
                        new string[2] { 
                            ProcessValidation.ShowResultUriCaption ? ProcessValidationNameResources.GetNameResources(key0FullName) : "",
                            ProcessValidation.ShowResultUriCaption ? ProcessValidationNameResources.GetNameResources(key1FullName) : ""
                        }), currentTarget, validationUri);
                }
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " SameValueOrNotValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                // The Same template serves Same; the other template serves NotSame and any other
                // value.
                switch (this._sameValueType)
                {
                    case SameValueType.Same:
                        return ProcessValidationResources.SameValueOrNotDefaultMessageTemplate_Same;
                    default:
                    case SameValueType.NotSame:
                        return ProcessValidationResources.SameValueOrNotDefaultMessageTemplate_Not;
                }
            }
        }
    }
}
