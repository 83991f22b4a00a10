/*
 * An attribute that records a set of property keys, a negation flag and the needGetTarget flag.
 * DoCreateValidator passes them to a new ProcessNotNullInAllValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 字典的值中至少有一个不为null,否则返回一个错误信息
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessNotNullInAllValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// The key array is stored as given, without a copy or null check. The negation flag is a
        /// field of this class, not the base Negated property.
        /// </summary>
        private string[] _propertyKeys;
        private bool _negated;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessNotNullInAllValidatorAttribute(string[] propertyKeys, bool negated = false, bool needGetTarget = false)
        {
            _propertyKeys = propertyKeys;
            _negated = negated;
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
            // The three values are passed in constructor order.
            ProcessNotNullInAllValidator validator = new ProcessNotNullInAllValidator(_propertyKeys, _negated, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
