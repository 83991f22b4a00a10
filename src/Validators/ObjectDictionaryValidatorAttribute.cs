/*
 * An attribute that records how a dictionary-valued member should be validated: which part of the
 * dictionary (DictionaryValidatorType), a validator type with its parameters, a target ruleset and
 * the needGetTarget flag. DoCreateValidator passes all of these to a new
 * ObjectDictionaryValidator.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Validation;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 获取工作流类型二次验证器对象，用于对模板中的实例对象进行语义验证
    /// 目前用于验证 all包下的数据，隔离模板中的外来值
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class ObjectDictionaryValidatorAttribute : ValidatorAttribute
    {
        #region fields...

        /// <summary>
        /// Never null, because the constructor throws on null. The empty string is the default
        /// value.
        /// </summary>
        private string _targetRuleset;

        private Type _validatorType;
        private object[] _param;
        private bool _needGetTarget;

        /// <summary>
        /// Value is the default, and both shorter constructors pass Value explicitly.
        /// </summary>
        private DictionaryValidatorType _dictionaryType = DictionaryValidatorType.Value;

        #endregion
        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        public ObjectDictionaryValidatorAttribute(Type validatorType, object[] param = null, bool needGetTarget = false, string targetRuleset = "")
            : this(DictionaryValidatorType.Value, validatorType, param, needGetTarget, targetRuleset)
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ObjectDictionaryValidatorAttribute() : this(DictionaryValidatorType.Value, null, null, false, "")
        {
            
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ObjectDictionaryValidatorAttribute(DictionaryValidatorType dictionaryType, Type validatorType = null, object[] param = null, bool needGetTarget = false, string targetRuleset = "")
        {
            // A null ruleset throws ArgumentNullException. The parameterless constructor passes
            // null for validatorType and param and these are stored without checks, so only the
            // ruleset is guarded.
            if (targetRuleset == null)
                throw new ArgumentNullException("targetRuleset");

            _dictionaryType = dictionaryType;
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
            // The constructors take needGetTarget before targetRuleset, but this call passes the
            // ruleset first. Keep this order if either signature changes.
            ObjectDictionaryValidator validator = new ObjectDictionaryValidator(_dictionaryType, _validatorType, _param, _targetRuleset, _needGetTarget);
            return validator;
        }

        #endregion
    }
}
