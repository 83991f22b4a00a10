/*
 * An attribute that records a count of system entries and the needGetTarget flag.
 * DoCreateValidator passes both to a new ProcessSingnalRepeatValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断signal在list中是否为重复
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessSingnalRepeatValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Stored as given. Process.AllSignal passes 7, which matches the seven fixed signals that
        /// getter always adds first.
        /// </summary>
        private int _iSystemNum;
        private bool _needGetTarget;

        #endregion
        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessSingnalRepeatValidatorAttribute(int iSystemNum, bool needGetTarget = false)
        {
            _iSystemNum = iSystemNum;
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
            // A new validator is created per call with the count first, then the flag.
            ProcessSingnalRepeatValidator validator = new ProcessSingnalRepeatValidator(_iSystemNum, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
