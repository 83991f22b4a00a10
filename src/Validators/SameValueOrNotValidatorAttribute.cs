/*
 * An attribute that names two properties and records whether their values must be the same or
 * different, whether two nulls count as the same, and the needGetTarget flag. DoCreateValidator
 * passes these to a new SameValueOrNotValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断两个属性值是否相同或不同
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class SameValueOrNotValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// The key names are stored as given.
        /// </summary>
        private string _propertyKey0;
        private string _propertyKey1;
        /// <summary>
        /// Same is the default comparison and nullIsSame defaults to true. Transition.SourceID
        /// overrides both, passing NotSame and false, and also sets needGetTarget true.
        /// </summary>
        private SameValueType _sameValueType = SameValueType.Same;
        private bool _nullIsSame = true;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public SameValueOrNotValidatorAttribute(string propertyKey0, string propertyKey1, SameValueType sameValueType = SameValueType.Same, bool nullIsSame = true, bool needGetTarget = false)
        {
            _propertyKey0 = propertyKey0;
            _propertyKey1 = propertyKey1;
            _sameValueType = sameValueType;
            _nullIsSame = nullIsSame;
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
            // The five values are passed in constructor order; targetType is ignored.
            SameValueOrNotValidator validator = new SameValueOrNotValidator(_propertyKey0, _propertyKey1, _sameValueType, _nullIsSame, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
