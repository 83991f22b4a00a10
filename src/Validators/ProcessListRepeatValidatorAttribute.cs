/*
 * An attribute that records one or more property keys and the needGetTarget flag.
 * DoCreateValidator passes them to a new ProcessListRepeatValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 对属性进行列表重复验证
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class ProcessListRepeatValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Always an array when the single-key constructor is used. The array constructor stores
        /// whatever it receives, including null.
        /// </summary>
        private string[] _propertyKeys;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListRepeatValidatorAttribute(string propertyKey, bool needGetTarget = false) : this(new string[] { propertyKey }, needGetTarget)
        {
            
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListRepeatValidatorAttribute(string[] propertyKeys, bool needGetTarget = false)
        {
            // The single-key constructor wraps its key in a one-element array, so "Code" becomes {
            // "Code" }. A null key becomes an array holding one null element.
            _propertyKeys = propertyKeys;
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
            // The stored array is passed as is, not copied.
            ProcessListRepeatValidator validator = new ProcessListRepeatValidator(_propertyKeys, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
