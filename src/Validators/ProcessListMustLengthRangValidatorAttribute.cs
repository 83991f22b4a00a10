/*
 * An attribute that records a length-counting mode (MustLengthType), a minimum and maximum count,
 * and the needGetTarget flag. DoCreateValidator passes them to a new
 * ProcessListMustLengthRangValidator. Both shorter constructors use the single length as both
 * minimum and maximum.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 对属性进行最小数量的验证
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class ProcessListMustLengthRangValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Base is the default mode and is also what the one-number constructor passes.
        /// </summary>
        private MustLengthType _mustLengthType = MustLengthType.Base;        //长度计算方式
        private int _iMinLength; //最小长度
        private int _iMaxLength; //最大长度
        private bool _needGetTarget;

        #endregion
        #region 构造函数...

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListMustLengthRangValidatorAttribute(int iMinLength, bool needGetTarget = false)
            : this(MustLengthType.Base, iMinLength, iMinLength, needGetTarget)
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListMustLengthRangValidatorAttribute(MustLengthType mustLengthType,int iMinLength, bool needGetTarget = false)
            : this(mustLengthType, iMinLength, iMinLength, needGetTarget)
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessListMustLengthRangValidatorAttribute(MustLengthType mustLengthType, int iMinLength, int iMaxLength, bool needGetTarget = false)
        {
            // Values are stored as given, with no ordering check between minimum and maximum. For
            // example, (3) gives mode Base, min 3, max 3. (mode, 2) gives min 2, max 2. (mode, 2,
            // 5) gives the range 2 to 5.
            _mustLengthType = mustLengthType;
            _iMinLength = iMinLength;
            _iMaxLength = iMaxLength;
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
            // The four stored values are passed to the validator in constructor order.
            ProcessListMustLengthRangValidator validator = new ProcessListMustLengthRangValidator(_mustLengthType, _iMinLength, _iMaxLength, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
