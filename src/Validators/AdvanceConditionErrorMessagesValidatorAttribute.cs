/*
 * An attribute with no settings. When asked for a validator it returns a new
 * AdvanceConditionErrorMessagesValidator. It may be applied several times to classes, methods,
 * properties and fields, and is not inherited by derived members.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断流转条件中所有字段的错误消息非空
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class AdvanceConditionErrorMessagesValidatorAttribute : ValidatorAttribute
    {
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public AdvanceConditionErrorMessagesValidatorAttribute()
        {
        }

        #endregion
        #region 实现基类方法...

        /// <summary>
        /// 创建验证器
        /// </summary>
        /// <returns></returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // A new validator is created on each call. The targetType argument is not used.
            AdvanceConditionErrorMessagesValidator validator = new AdvanceConditionErrorMessagesValidator();
            return validator;
        }

        #endregion
    }
}
