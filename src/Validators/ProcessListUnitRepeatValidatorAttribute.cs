/*
 * An attribute that records which side to check and the needGetTarget flag. DoCreateValidator
 * passes both to a new ProcessListUnitRepeatValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 查询流入或者流出中是否包含相同的节点
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessListUnitRepeatValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Required constructor argument passed straight through; its true and false meanings are
        /// left to ProcessListUnitRepeatValidator.
        /// </summary>
        private bool _bInput;

        private bool _needGetTarget;

        #endregion
        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListUnitRepeatValidatorAttribute(bool bInput, bool needGetTarget = false)
        {
            _bInput = bInput;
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
            // A new validator is created per call with the side flag first, then needGetTarget.
            ProcessListUnitRepeatValidator validator = new ProcessListUnitRepeatValidator(_bInput, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
