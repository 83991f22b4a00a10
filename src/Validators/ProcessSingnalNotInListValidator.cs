/*
 * Checks that each signal name in a semicolon-separated value exists among the signals of the
 * process at the top of the owner chain. DoValidate climbs from currentTarget through
 * IOwnerAware.Owner to the topmost owner, then splits the value. It logs one result for each name
 * that matches neither a signal's Value nor its Name. Each result uses a copy of the incoming
 * ValidationURI, whose caption can name the Signal property and the missing entry.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Activities;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 校验值是否存在于对象的指定枚举列表中的验证器
    /// </summary>
    public class ProcessSingnalNotInListValidator : Validator
    {
        private bool _needGetTarget;
        /// <summary>
        /// 初始化验证器
        /// </summary>
        public ProcessSingnalNotInListValidator()
            : this(false)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="needGetTarget"></param>
        public ProcessSingnalNotInListValidator(bool needGetTarget)
            : base(null, null)
        {
            this._needGetTarget = needGetTarget;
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
            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessSingnalNotInListValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }

            // Null and empty-string values are skipped. A non-string value also needs a non-null
            // currentTarget, while a non-empty string passes this test alone and then finds no
            // process when currentTarget is not IOwnerAware.
            if ((!(target is string) && target != null && currentTarget != null) || (target is string && (target as string) != ""))
            {
                IOwnerAware ownerAware = currentTarget as IOwnerAware;
                Process process = null;
                // process ends as the topmost owner cast to Process, so it stays null when the top
                // of the chain is not a Process, even if a lower owner is one.
                while (ownerAware != null)
                {
                    process = ownerAware as Process;
                    ownerAware = ownerAware.Owner;
                }
                if (process != null)
                {
                    // ToString lets non-string values be checked too; e.g. "a;;b;" splits into
                    // "a", "", "b", "" and the empty entries are skipped below.
                    string[] signalNames = target.ToString().Split(new char[] {';'});
                    for (int i = 0; i < signalNames.Length; i++)
                    {
                        if (signalNames[i] != "")
                        {
                            bool isFind = false;
                            List<Signal> signals = process.AllSignal;
                            foreach (Signal signal in signals)
                            {
                                // A name passes if it equals either the signal's Value or its
                                // Name, compared as exact strings.
                                if (signal.Value == signalNames[i] || signal.Name == signalNames[i])
                                {
                                    isFind = true;
                                    break;
                                }
                            }
                            ValidationURI vu = new ValidationURI(null, "");
                            // Each name works on its own URI, filled from the incoming one.
                            validationUri.CloneTo(vu);
                            vu.Caption = vu.Key;
                            if (ProcessValidation.ShowResultUriCaption)
                            {
                                // The resource key is the full name of the type that declares the
                                // Signal property found on currentTarget's type, followed by
                                // ".Signal".
                                vu.Caption = ProcessValidationNameResources.GetNameResources((currentTarget as IOwnerAware).GetType().GetProperty("Signal").DeclaringType.FullName + ".Signal") + ProcessPath.ProcessPathSeparator + signalNames[i];
                            }
                            // The URI and caption are built for every name, but only names without
                            // a match are logged.
                            if (!isFind)
                            {
                                LogValidationResult(validationResults, GetMessage(objectToValidate, vu), currentTarget, vu);
                            }
                        }
                    }
                }
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessSingnalNotInListValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// 默认错误提示信息
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessSingnalNotInListDefaultMessageTemplate;
            }
        }
    }
}
