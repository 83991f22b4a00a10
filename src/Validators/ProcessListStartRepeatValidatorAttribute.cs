/*
 * An attribute holding only the needGetTarget flag. DoCreateValidator passes it to a new
 * ProcessListStartRepeatValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 对属性进行指定属性值的判断，符合判断条件返回 null 或者 ""，不符合，则返回定义的错误消息
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessListStartRepeatValidatorAttribute : ValidatorAttribute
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
        public ProcessListStartRepeatValidatorAttribute(bool needGetTarget = false)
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
            ProcessListStartRepeatValidator validator = new ProcessListStartRepeatValidator(_needGetTarget);
            return validator;
        }

        #endregion
    }
}
