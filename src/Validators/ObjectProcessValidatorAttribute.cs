/*
 * An attribute that names a property key together with a validator type, optional parameters, a
 * target ruleset and the needGetTarget flag. DoCreateValidator passes these to a new
 * ObjectProcessValidator. The two-argument constructor covers the common case without parameters.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 对指定属性下的workflow对象执行GTP验证器二次验证处理
    /// 用于ProcessObjectValidatorAttribute无法寻找到指定的属性对象
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class ObjectProcessValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// The property key is stored as given; no null or empty check is made on it.
        /// </summary>
        private string _propertyKey;
        private string _targetRuleset;
        private Type _validatorType;
        private object[] _param;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="propertyKey">在集合的属性下</param>
        /// <param name="validatorType">要验证的对象类型</param>
        public ObjectProcessValidatorAttribute(string propertyKey, Type validatorType)
            : this(propertyKey, validatorType, null, "")
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="propertyKey">在集合的属性下</param>
        /// <param name="validatorType">要验证的对象类型</param>
        /// <param name="param">验证时所用的参数</param>
        public ObjectProcessValidatorAttribute(string propertyKey, Type validatorType, object[] param, string targetRuleset = "", bool needGetTarget = false)
        {
            // The two-argument constructor arrives here with param null and targetRuleset "". A
            // null ruleset throws ArgumentNullException. The longer constructor has no default for
            // param, so the short overload is the only way to leave it out.
            if (targetRuleset == null)
                throw new ArgumentNullException("targetRuleset");

            _propertyKey = propertyKey;
            _validatorType = validatorType;
            _param = param;
            _targetRuleset = targetRuleset;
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
            // A fresh validator per call, with all five values in constructor order. targetType is
            // ignored.
            ObjectProcessValidator validator = new ObjectProcessValidator(_propertyKey, _validatorType, _param, _targetRuleset, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
