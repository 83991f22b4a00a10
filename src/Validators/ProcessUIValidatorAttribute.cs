/*
 * An attribute holding only the needGetTarget flag. DoCreateValidator passes it to a new
 * ProcessUIValidator. VoteTask.UI carries it.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断UI是否为空
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessUIValidatorAttribute : ValidatorAttribute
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
        public ProcessUIValidatorAttribute(bool needGetTarget = false)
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
            // A new validator is created per call; targetType is ignored.
            ProcessUIValidator validator = new ProcessUIValidator(_needGetTarget);
            return validator;
        }

        #endregion
    }
}
