/*
 * An attribute that records a property key, the boolean value to look for in a list, and the
 * needGetTarget flag. DoCreateValidator passes these to a new ProcessListExistBoolValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断列表中是否存在指定属性的bool值，符合判断条件返回 null 或者 ""，未找到指定属性，或者bool值不符合，则返回定义的错误消息
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class ProcessListExistBoolValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// The key and the expected value are both required constructor arguments; the key is not
        /// checked for null.
        /// </summary>
        private string _propertyKey;
        private bool _existBool;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListExistBoolValidatorAttribute(string propertyKey, bool existBool, bool needGetTarget = false)
        {
            _propertyKey = propertyKey;
            _existBool = existBool;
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
            // A new validator is created per call with the three stored values in constructor
            // order.
            ProcessListExistBoolValidator validator = new ProcessListExistBoolValidator(_propertyKey, _existBool, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
