/*
 * An attribute holding only the needGetTarget flag. DoCreateValidator passes it to a new
 * ProcessPropertyRepeatValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 在指定集合和属性范围内进行List属性的重复验证
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessPropertyRepeatValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Defaults to false and is forwarded unchanged.
        /// </summary>
        private bool _needGetTarget;

        #endregion
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessPropertyRepeatValidatorAttribute(bool needGetTarget = false)
        {
            _needGetTarget = needGetTarget;
        }
        #endregion

        #region 实现基类方法...

        /// <summary>
        /// 创建验证器
        /// </summary>
        /// <returns></returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // A new validator is created per call; targetType is ignored.
            ProcessPropertyRepeatValidator validator = new ProcessPropertyRepeatValidator(_needGetTarget);
            return validator;
        }

        #endregion
    }
}
