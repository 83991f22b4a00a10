/*
 * An attribute that records a target ruleset and the needGetTarget flag. DoCreateValidator passes
 * them to a new ProcessListValidator. Process.Orgs and Process.Urgers use it with defaults, which
 * gives an empty ruleset and false.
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
    public sealed class ProcessListValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Never null, since the constructor throws on null. The flag-only constructor supplies
        /// string.Empty.
        /// </summary>
        private string _targetRuleset;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListValidatorAttribute(bool needGetTarget = false)
            : this(string.Empty, needGetTarget)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListValidatorAttribute(string targetRuleset, bool needGetTarget = false)
        {
            // Only the ruleset is guarded; passing null throws ArgumentNullException.
            if (targetRuleset == null)
                throw new ArgumentNullException("targetRuleset");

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
            // A new validator is created per call with the ruleset first, then the flag.
            ProcessListValidator validator = new ProcessListValidator(_targetRuleset, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
