/*
 * Not-empty check whose message template comes from the process validation resources. DoValidate
 * picks the value and tests it for null, for an empty string and for an empty collection, each
 * test compared against the inherited Negated flag. It logs one result against the incoming
 * ValidationURI when any test matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VALRELIO.Runtime.Validation;
using System.Collections;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    ///<summary>
    ///验证指定对象是否非空验证器
    ///</summary>
    public class ProcessStartUnitNotNullValidator : ValueValidator
    {
        /// <summary>
        /// When true, currentTarget is tested instead of objectToValidate.
        /// </summary>
        private bool _needGetTarget;

        /// <summary>
        /// 初始化验证器
        /// </summary>
        public ProcessStartUnitNotNullValidator()
            : this(null,false)
        {
        }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        public ProcessStartUnitNotNullValidator(bool needGetTarget)
            : this(null, needGetTarget)
        {
        }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="messageTemplate"></param>
        public ProcessStartUnitNotNullValidator(string messageTemplate)
            : this(messageTemplate,false)
        {
        }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="messageTemplate"></param>
        /// <param name="needGetTarget"></param>
        public ProcessStartUnitNotNullValidator(string messageTemplate,bool needGetTarget)
            : base(messageTemplate, null, false)
        {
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
            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessStartUnitNotNullValidator Beign", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }

            // With Negated false, this logs for null, "" or an ICollection with Count 0; e.g. an
            // empty List logs while a list with one item passes. Any other non-null value, such as
            // an object that is not a collection, passes.
            if ((target == null) == !Negated ||
                    (target is string && (String)target == "") == !Negated ||
                    (target is ICollection && ((ICollection)target).Count <= 0) == !Negated)
            {
                // The result uses the incoming URI unchanged.
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessStartUnitNotNullValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// Both templates return the same resource, so the message reads the same whichever way
        /// Negated is set.
        /// </summary>
        protected override string DefaultNegatedMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessNonNullStartUnitDefaultMessageTemplate;
            }
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessNonNullStartUnitDefaultMessageTemplate;
            }
        }
    }
}
