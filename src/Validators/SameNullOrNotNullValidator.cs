/*
 * Checks that two values reached by dotted property paths are both set, both unset, exactly one
 * set, or in the same state. DoValidate walks each path by reflection from the chosen root and
 * treats an empty string or an empty collection as unset. It then applies the precondition in
 * _sameNullOrNotNullThen before the rule in _sameNullOrNotNullType. A failing pair logs one result
 * against the incoming ValidationURI, and the message template is chosen from the same two
 * settings. The two captions passed to the message are resource names built from each path's first
 * declaring type and the path itself.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using System.Reflection;
using VALRELIO.Workflow.Common.Resources;
using System.Collections;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断两个属性同时空或不空验证器
    /// </summary>
    public class SameNullOrNotNullValidator : Validator
    {
        private string _propertyKey0;
        private string _propertyKey1;
        /// <summary>
        /// Which null/not-null combination of the two values passes; defaults to AllNotNull.
        /// </summary>
        private SameNullOrNotNullType _sameNullOrNotNullType;
        /// <summary>
        /// Precondition on the first value that decides whether the rule applies at all; defaults
        /// to AllPropertyThen, which always applies it.
        /// </summary>
        private SameNullOrNotNullThen _sameNullOrNotNullThen;
        /// <summary>
        /// When true, both paths start from currentTarget instead of objectToValidate.
        /// </summary>
        private bool _needGetTarget;

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        public SameNullOrNotNullValidator(string propertyKey0, string propertyKey1)
            : this(propertyKey0,propertyKey1, SameNullOrNotNullType.AllNotNull)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        /// <param name="sameNullOrNotNullType"></param>
        public SameNullOrNotNullValidator(string propertyKey0, string propertyKey1, SameNullOrNotNullType sameNullOrNotNullType)
            : this(propertyKey0,propertyKey1, sameNullOrNotNullType, SameNullOrNotNullThen.AllPropertyThen)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        /// <param name="sameNullOrNotNullType"></param>
        public SameNullOrNotNullValidator(string propertyKey0, string propertyKey1, SameNullOrNotNullType sameNullOrNotNullType, SameNullOrNotNullThen sameNullOrNotNullThen)
            : this(propertyKey0, propertyKey1, sameNullOrNotNullType, sameNullOrNotNullThen, false)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey0"></param>
        /// <param name="propertyKey1"></param>
        /// <param name="sameNullOrNotNullType"></param>
        public SameNullOrNotNullValidator(string propertyKey0, string propertyKey1, SameNullOrNotNullType sameNullOrNotNullType, SameNullOrNotNullThen sameNullOrNotNullThen, bool needGetTarget)
            : base(null, null)
        {
            this._propertyKey0 = propertyKey0;
            this._propertyKey1 = propertyKey1;
            this._sameNullOrNotNullType = sameNullOrNotNullType;
            this._sameNullOrNotNullThen = sameNullOrNotNullThen;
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
            ProcessValidation.ProcessValidationWriteLog(sGuid + " SameNullOrNotNullValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }
            
            if (target != null)
            {
                // true means the pair passes or is exempt; a result is logged only if it is still
                // false after both switches.
                bool isNext = false;
                object tempObj0 = null;
                object tempObj1 = null;
                // A path with no dots is a single segment; e.g. "Name" reads one property of the
                // root.
                string[] propertyKeyNames0 = _propertyKey0.Split(new char[] { '.' });
                string[] propertyKeyNames1 = _propertyKey1.Split(new char[] { '.' });
                string key0FullName = "";
                string key1FullName = "";
                for (int i = 0; i < propertyKeyNames0.Length; i++)
                {
                    // The walk breaks on a null value, so tempObj0 is null here only on the first
                    // pass and each walk starts at the root.
                    if (tempObj0 == null)
                    {
                        tempObj0 = target;
                    }
                    PropertyInfo pi = tempObj0.GetType().GetProperty(propertyKeyNames0[i]);
                    if (pi == null)
                    {
                        // An unknown segment ends validation with no result and skips the End log
                        // line.
                        return;
                    }
                    if (String.IsNullOrEmpty(key0FullName))
                    {
                        // Only the first segment's declaring type is kept; e.g. path "UI.URL"
                        // whose UI property is declared on type T gives "T.UI.URL" below.
                        key0FullName = pi.DeclaringType.FullName;
                    }
                    tempObj0 = pi.GetValue(tempObj0, null);
                    if (tempObj0 == null)
                    {
                        // A null part way down makes the path's value null, and the remaining
                        // segments are not read.
                        break;
                    }
                }
                // The resource key is the declaring type's full name plus the whole configured
                // path, not the type of the value reached.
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

                // Empty strings and empty collections are normalised to null, so the rules below
                // treat "" and an empty list as unset.
                if (tempObj0 is string && String.IsNullOrEmpty(tempObj0.ToString()))
                {
                    tempObj0 = null;
                }
                else if (tempObj0 is ICollection && (tempObj0 as ICollection).Count == 0)
                {
                    // Only a collection with Count 0 is normalised; a non-empty one stays set.
                    tempObj0 = null;
                }
                if (tempObj1 is string && String.IsNullOrEmpty(tempObj1.ToString()))
                {
                    tempObj1 = null;
                }
                else if (tempObj1 is ICollection && (tempObj1 as ICollection).Count == 0)
                {
                    tempObj1 = null;
                }
                // Decides whether the rule below is applied; AllPropertyThen always applies it.
                switch (this._sameNullOrNotNullThen)
                {
                    case SameNullOrNotNullThen.AllPropertyThen:
                        break;
                    case SameNullOrNotNullThen.FormerPropertyNotNullThen:
                        if (tempObj0 == null)
                        {
                            // With FormerPropertyNotNullThen, an unset first value (including a
                            // former "") exempts the pair.
                            isNext = true;
                        }
                        break;
                    case SameNullOrNotNullThen.FormerPropertyNullThen:
                        if (tempObj0 != null)
                        {
                            // With FormerPropertyNullThen, a set first value exempts the pair, so
                            // the rule is checked only when the first value is unset.
                            isNext = true;
                        }
                        break;
                }
                if (!isNext)
                {
                    switch (this._sameNullOrNotNullType)
                    {
                        // An unrecognised rule value falls back to AllNotNull, matching the
                        // fallback in DefaultMessageTemplate.
                        default:
                        case SameNullOrNotNullType.AllNotNull:
                            if (tempObj0 != null && tempObj1 != null)
                            {
                                isNext = true;
                            }
                            break;
                        case SameNullOrNotNullType.AllNull:
                            if (tempObj0 == null && tempObj1 == null)
                            {
                                isNext = true;
                            }
                            break;
                        case SameNullOrNotNullType.Mutex:
                            // Passes when exactly one of the two values is set.
                            if ((tempObj0 == null && tempObj1 != null) || (tempObj0 != null && tempObj1 == null))
                            {
                                isNext = true;
                            }
                            break;
                        case SameNullOrNotNullType.NullOrNotNull:
                            // Passes when both values are in the same state, both set or both
                            // unset.
                            if ((tempObj0 == null && tempObj1 == null) || (tempObj0 != null && tempObj1 != null))
                            {
                                isNext = true;
                            }
                            break;
                    }
                    // E.g. with FormerPropertyNotNullThen and AllNotNull, a first value "abc" and
                    // a second value "" log a result, while a first value "" is exempt whatever
                    // the second holds.
                    if (!isNext)
                    {
                        // Captions are resource names when ShowResultUriCaption is on, and two
                        // empty arguments otherwise.
                        LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri,
                            new string[2] { 
                                ProcessValidation.ShowResultUriCaption ? ProcessValidationNameResources.GetNameResources(key0FullName) : "",
                                ProcessValidation.ShowResultUriCaption ? ProcessValidationNameResources.GetNameResources(key1FullName) : ""
                            }), currentTarget, validationUri);
                    }
                }
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " SameNullOrNotNullValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// Picks a template for each rule and precondition pair; a combination without its own
        /// resource falls back to the rule's plain template.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                switch (this._sameNullOrNotNullType)
                {
                    case SameNullOrNotNullType.AllNull:
                        switch (this._sameNullOrNotNullThen)
                        {
                            // AllNull has a dedicated template only for FormerPropertyNullThen.
                            case SameNullOrNotNullThen.FormerPropertyNullThen:
                                return ProcessValidationResources.SameNullOrNotNullValidatorAllNullFormerNullDefaultMessageTemplate;
                            default:
                                return ProcessValidationResources.SameNullOrNotNullValidatorAllNullDefaultMessageTemplate;
                        }
                    case SameNullOrNotNullType.Mutex:
                        switch (this._sameNullOrNotNullThen)
                        {
                            case SameNullOrNotNullThen.FormerPropertyNullThen:
                                return ProcessValidationResources.SameNullOrNotNullValidatorMutexFormerNullDefaultMessageTemplate;
                            case SameNullOrNotNullThen.FormerPropertyNotNullThen:
                                return ProcessValidationResources.SameNullOrNotNullValidatorMutexFormerNotNullDefaultMessageTemplate;
                            default:
                                return ProcessValidationResources.SameNullOrNotNullValidatorMutexDefaultMessageTemplate;
                        }
                    case SameNullOrNotNullType.NullOrNotNull:
                        switch (this._sameNullOrNotNullThen)
                        {
                            case SameNullOrNotNullThen.FormerPropertyNullThen:
                                return ProcessValidationResources.SameNullOrNotNullValidatorNullOrNotNullFormerNullDefaultMessageTemplate;
                            case SameNullOrNotNullThen.FormerPropertyNotNullThen:
                                return ProcessValidationResources.SameNullOrNotNullValidatorNullOrNotNullFormerNotNullDefaultMessageTemplate;
                            default:
                                return ProcessValidationResources.SameNullOrNotNullValidatorNullOrNotNullDefaultMessageTemplate;
                        }
                    default:
                    case SameNullOrNotNullType.AllNotNull:
                        switch (this._sameNullOrNotNullThen)
                        {
                            // AllNotNull has a dedicated template only for
                            // FormerPropertyNotNullThen.
                            case SameNullOrNotNullThen.FormerPropertyNotNullThen:
                                return ProcessValidationResources.SameNullOrNotNullValidatorAllNotNullFormerNotNullDefaultMessageTemplate;
                            default:
                                return ProcessValidationResources.SameNullOrNotNullValidatorAllNotNullDefaultMessageTemplate;
                        }
                }
            }
        }
    }
}
