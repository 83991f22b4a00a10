/*
 * Reports signals in a list whose Name repeats the Name of another entry. The first _iSystemNum
 * entries are fixed: they are never reported themselves, but they are still compared against, so a
 * later signal that reuses one of their names is flagged. Every other entry is compared with every
 * entry at a different index. Each match logs a result whose URI points at the entry being checked
 * and whose message names the entry it clashed with.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Activities;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 校验流程传入流程变量名重复的验证器
    /// </summary>
    public class ProcessSingnalRepeatValidator : Validator
    {
        /// <summary>
        /// Count of leading list entries that are exempt from being reported.
        /// </summary>
        private int _iSystemNum;
        private bool _needGetTarget;

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="iSystemNum"></param>
        public ProcessSingnalRepeatValidator(int iSystemNum)
            : this(iSystemNum, false)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="iSystemNum"></param>
        /// <param name="needGetTarget"></param>
        public ProcessSingnalRepeatValidator(int iSystemNum, bool needGetTarget)
            : base(null, null)
        {
            this._iSystemNum = iSystemNum;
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
            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessSingnalRepeatValidator Beign", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }

            if (target != null)
            {
                // Values that are not a List<Signal>, and empty lists, produce no result.
                List<Signal> list = target as List<Signal>;
                if (list != null && list.Count > 0)
                {
                    //若前系统num个变量为系统变量，则设置for从系统变量后变量开始查询是否有重复的
                    for (int i = this._iSystemNum; i < list.Count; i++)
                    {
                        // j covers the whole list, so a pair is found from both sides. Names [a,
                        // b, a] with _iSystemNum 0 log twice, once for index 0 and once for index
                        // 2. With _iSystemNum 1, only index 2 is reported, and its message names
                        // the entry at index 0.
                        for (int j = 0; j < list.Count; j++)
                        {
                            if (i != j && list[i].Name == list[j].Name)
                            {
                                ValidationURI vu = new ValidationURI(null, "");
                                // The URI points at the Name of the entry at i, the one being
                                // reported.
                                vu.Key = ProcessValidation.GetObjectPath(list[i], "Name");
                                vu.Caption = vu.Key;
                                if (ProcessValidation.ShowResultUriCaption)
                                {
                                    vu.Caption = ProcessValidation.GetObjectPathName(list[i], "") + ProcessPath.ProcessPathSeparator + list[i].Name;
                                }
                                string signalCaption = "";
                                // Entries past the exempt range get a caption qualified by their
                                // node path; exempt entries are shown by bare name.
                                if (j >= this._iSystemNum)
                                {
                                    string fullName = list[j].GetValidatorNodeFullName();
                                    // With no node full name, the caption is the bare name.
                                    signalCaption = String.IsNullOrEmpty(fullName) ? list[j].Name : fullName + ProcessPath.ProcessPathSeparator + list[j].Name;
                                }
                                else
                                {
                                    signalCaption = list[j].Name;
                                }
                                LogValidationResult(validationResults, GetMessage(objectToValidate, vu, new string[] {signalCaption }), currentTarget, vu);
                            }
                        }
                    }
                }
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessSingnalRepeatValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// 默认错误提示信息
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessSingnalRepeatDefaultMessageTemplate;
            }
        }
    }
}
