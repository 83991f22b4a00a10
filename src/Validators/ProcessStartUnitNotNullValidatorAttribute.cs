/*
 * A ValueValidatorAttribute holding only the needGetTarget flag. DoCreateValidator passes it to a
 * new ProcessStartUnitNotNullValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 判断当节点目标是start时，确定线的source节点不能为空 否则返回一个错误信息
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class ProcessStartUnitNotNullValidatorAttribute : ValueValidatorAttribute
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
        public ProcessStartUnitNotNullValidatorAttribute(bool needGetTarget = false)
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
            // Only needGetTarget is passed; the inherited Negated value is not forwarded here.
            ProcessStartUnitNotNullValidator validator = new ProcessStartUnitNotNullValidator(_needGetTarget);
            return validator;
        }

        #endregion
    }
}
