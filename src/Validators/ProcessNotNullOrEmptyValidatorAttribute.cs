/*
 * A ValueValidatorAttribute holding the needGetTarget flag. DoCreateValidator passes the flag and
 * the inherited Negated value to a new ProcessNotNullOrEmptyValidator. Process.Code, Process.Name
 * and the transition IDs carry it.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断指定属性是否为null和空
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessNotNullOrEmptyValidatorAttribute : ValueValidatorAttribute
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
        public ProcessNotNullOrEmptyValidatorAttribute(bool needGetTarget = false)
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
            // Negated is read from the base class when the validator is built, so its value at
            // that point is what the validator receives.
            ProcessNotNullOrEmptyValidator validator = new ProcessNotNullOrEmptyValidator(_needGetTarget, Negated);
            return validator;
        }

        #endregion
    }
}
