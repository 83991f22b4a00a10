/*
 * An attribute that records a target ruleset and the needGetTarget flag. DoCreateValidator passes
 * them to a new ProcessObjectValidator. SequenceFlow.Condition and VoteTask.VoteRuleHandler carry
 * it with an empty ruleset.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 对属性执行GTP验证器二次验证处理
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class ProcessObjectValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Never null, because the constructor rejects null; defaults to "".
        /// </summary>
        private string _targetRuleset;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessObjectValidatorAttribute(string targetRuleset = "", bool needGetTarget = false)
        {
            // A null ruleset throws ArgumentNullException; an empty string is accepted.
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
            ProcessObjectValidator validator = new ProcessObjectValidator(_targetRuleset, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
