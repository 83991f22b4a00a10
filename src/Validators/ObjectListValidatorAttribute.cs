/*
 * An attribute that records a validator type, its parameters, a target ruleset and the
 * needGetTarget flag for a list-valued member. DoCreateValidator passes them to a new
 * ObjectListValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 获取工作流类型二次验证器对象，用于对模板中的实例对象进行语义验证
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class ObjectListValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Defaults to "" and is never null, because the constructor rejects null.
        /// </summary>
        private string _targetRuleset;
        private Type _validatorType;
        private object[] _param;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="validatorType">要验证的对象类型</param>
        /// <param name="param">验证时所用的参数</param>
        public ObjectListValidatorAttribute(Type validatorType, object[] param = null, string targetRuleset = "", bool needGetTarget = false)
        {
            // Only targetRuleset is checked; passing null throws ArgumentNullException.
            // validatorType and param are stored as given, including null.
            if (targetRuleset == null)
                throw new ArgumentNullException("targetRuleset");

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
            // Arguments are passed in the order type, parameters, ruleset, flag, which matches the
            // constructor's own order.
            ObjectListValidator validator = new ObjectListValidator(_validatorType, _param, _targetRuleset, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
