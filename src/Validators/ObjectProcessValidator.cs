/*
 * Wraps another validator and applies it to a value reached by a dotted property path. The
 * constructor builds the inner validator once from a type and an argument array. Each DoValidate
 * call walks the path by reflection from the chosen root and notes the deepest value along the way
 * that implements IOwnerAware. It then builds a fresh ValidationURI from that owner plus the path
 * segments that come after it. The inner validator gets the value at the end of the path and that
 * new URI, so the incoming URI is not passed on and any results come from the inner validator.
 */
using System;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Validators;
using System.Reflection;
using VALRELIO.Workflow.Process.Activities;

namespace VALRELIO.Workflow.Process.Validators
{
    ///<summary>
    ///针对对象的属性值进行处理验证器
    ///</summary>
    public class ObjectProcessValidator : Validator
    {
        private string _propertyKey;
        private string _ruleSet;
        private Type _validatorType;
        private object[] _param;
        /// <summary>
        /// Built once in the constructor and shared by every DoValidate call; it does the actual
        /// checking of the value at the end of the path.
        /// </summary>
        private Validator _validator;
        /// <summary>
        /// When true, the path starts from currentTarget instead of objectToValidate.
        /// </summary>
        private bool _needGetTarget;

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey"></param>
        /// <param name="validatorType"></param>
        /// <param name="param"></param>
        public ObjectProcessValidator(string propertyKey, Type validatorType, object[] param)
            : this(propertyKey, validatorType, param, string.Empty)
        {
        }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey"></param>
        /// <param name="validatorType"></param>
        /// <param name="param"></param>
        /// <param name="needGetTarget"></param>
        public ObjectProcessValidator(string propertyKey, Type validatorType, object[] param, bool needGetTarget)
            : this(propertyKey, validatorType, param, string.Empty, needGetTarget)
        {
        }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey"></param>
        /// <param name="validatorType"></param>
        /// <param name="param"></param>
        /// <param name="ruleset"></param>
        public ObjectProcessValidator(string propertyKey, Type validatorType, object[] param, string ruleset)
            : this(propertyKey, validatorType, param, ruleset,false)
        {
        }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="propertyKey"></param>
        /// <param name="validatorType"></param>
        /// <param name="param"></param>
        /// <param name="ruleset"></param>
        /// <param name="needGetTarget"></param>
        public ObjectProcessValidator(string propertyKey, Type validatorType, object[] param, string ruleset, bool needGetTarget)
            : base(null, null)
        {
            this._propertyKey = propertyKey;
            this._validatorType = validatorType;
            this._param = param;
            this._ruleSet = ruleset;
            this._needGetTarget = needGetTarget;

            // With a null or empty param array, the lookup below asks for a parameterless
            // constructor.
            var paramTypes = Type.EmptyTypes;
            if (param != null && param.Length > 0)
            {
                paramTypes = new Type[param.Length];
                for(int i = 0;i<param.Length;i++)
                {
                    // The constructor is looked up by the runtime type of each argument, e.g.
                    // param { "x", 3 } looks for a (string, int) constructor.
                    paramTypes[i] = param[i].GetType();
                }
            }


            if (this._validatorType != null)
            {
                // The as-cast leaves _validator null when the constructed object is not a
                // Validator.
                this._validator= this._validatorType
                    .GetConstructor(paramTypes)
                    .Invoke(param) as Validator;
            }
        }

        /// <summary>
        /// 执行验证
        /// </summary>
        /// <param name="objectToValidate">被验证对象</param>
        /// <param name="currentTarget">当前对象</param>
        /// <param name="validationUri">验证URI</param>
        /// <param name="validationResults">要返回的记录并包含验证结果</param>
        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string sGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(sGuid + " ObjectProcessValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }

            if (target != null)
            {
                object tempObj = target;
                var propertyKeyNames = _propertyKey.Split(new char[] { '.' });
                IOwnerAware saveIOwnerAware = null;

                // The owner used for the result path is the root when the root is IOwnerAware, and
                // otherwise currentTarget when that is IOwnerAware.
                if (target is IOwnerAware)
                {
                    saveIOwnerAware = target as IOwnerAware;
                }
                if (saveIOwnerAware == null)
                {
                    saveIOwnerAware = currentTarget as IOwnerAware;
                }
                // Index of the last path segment whose value is IOwnerAware; -1 means none was met
                // and the full configured key is kept.
                int iStart = -1;
                for (int i = 0; i < propertyKeyNames.Length; i++)
                {
                    if (tempObj == null)
                    {
                        // The path is walked from the target; a null on the way makes the value at
                        // its end null.
                        break;
                    }

                    var pi = tempObj.GetType().GetProperty(propertyKeyNames[i]);
                    if (pi == null)
                    {
                        // A segment that names no public property ends validation silently: no
                        // result is logged and the End log line is not written.
                        return;
                    }
                    tempObj = pi.GetValue(tempObj, null);
                    if (tempObj != null && tempObj is IOwnerAware)
                    {
                        saveIOwnerAware = tempObj as IOwnerAware;
                        iStart = i;
                    }
                }
                string resultKey = this._propertyKey;
                if (iStart != -1)
                {
                    // Rebuilds the key from the segments after iStart, e.g. path "A.B.C" with B's
                    // value IOwnerAware (iStart 1) gives "C". If the last segment's value is the
                    // owner, the key stays empty.
                    resultKey = "";
                    for (int i = iStart + 1; i < propertyKeyNames.Length; i++)
                    {
                        resultKey = resultKey + "." + propertyKeyNames[i];
                    }
                    if (resultKey != "")
                    {
                        // Drops the leading dot that the loop adds, so ".B.C" becomes "B.C".
                        resultKey = resultKey.Substring(1);
                    }
                }
                ValidationURI vu = new ValidationURI(null, "");
                // The key is a path from the owner found above, not from the incoming
                // validationUri.
                vu.Key = ProcessValidation.GetObjectPath(saveIOwnerAware, resultKey);
                vu.Caption = vu.Key;
                if (ProcessValidation.ShowResultUriCaption)
                {
                    vu.Caption = ProcessValidation.GetObjectPathName(saveIOwnerAware, resultKey);
                }
                // tempObj is null here when a segment's value was null; the inner validator
                // decides what a null value means.
                this._validator.Validate(tempObj, vu, validationResults);
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " ObjectProcessValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// 默认错误提示信息
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                // Empty because this class logs no result of its own.
                return "";
            }
        }
    } 
}
