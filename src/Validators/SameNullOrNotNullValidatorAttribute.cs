/*
 * An attribute that names two properties and records how their nullness is compared
 * (SameNullOrNotNullType), how the result applies (SameNullOrNotNullThen) and the needGetTarget
 * flag. DoCreateValidator passes all five to a new SameNullOrNotNullValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断指定属性是否同时为null或者不为null
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class SameNullOrNotNullValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// The two key names are stored as given, with no null check.
        /// </summary>
        private string _propertyKey0;
        private string _propertyKey1;
        /// <summary>
        /// These initial values are always overwritten by the constructor. The comparison type has
        /// no default in the constructor, while AllPropertyThen is its default for the second
        /// setting.
        /// </summary>
        private SameNullOrNotNullType _sameNullOrNotNullType = SameNullOrNotNullType.AllNotNull;
        private SameNullOrNotNullThen _sameNullOrNotNullThen = SameNullOrNotNullThen.AllPropertyThen;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public SameNullOrNotNullValidatorAttribute(string propertyKey0, string propertyKey1, SameNullOrNotNullType sameNullOrNotNullType, SameNullOrNotNullThen sameNullOrNotNullThen = SameNullOrNotNullThen.AllPropertyThen, bool needGetTarget = false)
        {
            // Only the comparison type must be given; the second setting defaults to
            // AllPropertyThen and needGetTarget to false.
            _propertyKey0 = propertyKey0;
            _propertyKey1 = propertyKey1;
            _sameNullOrNotNullType = sameNullOrNotNullType;
            _sameNullOrNotNullThen = sameNullOrNotNullThen;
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
            // The five values are passed in constructor order.
            SameNullOrNotNullValidator validator = new SameNullOrNotNullValidator(_propertyKey0, _propertyKey1, _sameNullOrNotNullType, _sameNullOrNotNullThen, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
