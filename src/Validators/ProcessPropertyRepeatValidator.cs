/*
 * Reports node-level properties whose ID repeats a property ID declared on the enclosing process.
 * DoValidate acts only when currentTarget is a Process. It hands the process properties and nodes
 * to CheckSubProcess, which fills a dictionary keyed by each clashing node property and recurses
 * into sub-process nodes. Each collected property then gets its own ValidationURI and a message
 * that carries its ID.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Activities;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessPropertyRepeatValidator : Validator
    {
        /// <summary>
        /// When true, currentTarget replaces objectToValidate in the null check; the process being
        /// checked always comes from currentTarget.
        /// </summary>
        private bool _needGetTarget;
        /// <summary>
        /// 初始化验证器
        /// </summary>
        public ProcessPropertyRepeatValidator()
            : this(false)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="needGetTarget"></param>
        public ProcessPropertyRepeatValidator(bool needGetTarget)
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
            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessPropertyRepeatValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }

            // Both must be non-null; target is used only for this check and is not inspected
            // further.
            if (target != null && currentTarget != null)
            {
                if (currentTarget is Process)
                {
                    Process process = currentTarget as Process;
                    // Maps each clashing node property to the process property it matched; only
                    // the key set is reported.
                    Dictionary<Property, Property> errorPropertys = new Dictionary<Property, Property>();
                    this.CheckSubProcess(process.Properties, process.Nodes, errorPropertys);
                    foreach (Property prop in errorPropertys.Keys)
                    {
                        ValidationURI vu = new ValidationURI(null, "");
                        // The result points at the node property's own path, not at the incoming
                        // validationUri.
                        vu.Key = ProcessValidation.GetObjectPath(prop, "");
                        vu.Caption = vu.Key;
                        if (ProcessValidation.ShowResultUriCaption)
                        {
                            vu.Caption = ProcessValidation.GetObjectPathName(prop, "");
                        }
                        // The property ID is passed as the message template argument.
                        LogValidationResult(validationResults, GetMessage(objectToValidate, vu, new string[] { prop.ID }), currentTarget, vu);
                    }
                }
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessPropertyRepeatValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        /// <summary>
        /// 检测子流程
        /// </summary>
        /// <param name="processProperty"></param>
        /// <param name="nodes"></param>
        private void CheckSubProcess(List<Property> processProperty, Dictionary<string, Node> nodes, Dictionary<Property, Property> errorPropertys)
        {
            foreach (Node node in nodes.Values)
            {
                foreach (Property property in node.Properties)
                {
                    // Node properties with a null or empty ID are never reported, even when a
                    // process property also has an empty ID.
                    if (!string.IsNullOrEmpty(property.ID))
                    {
                        // Every process property is compared, so the last one that matches is the
                        // value stored for the key.
                        foreach (Property iprop in processProperty)
                        {
                            if (property.ID == iprop.ID)
                            {
                                // A node property that matches two process properties with the
                                // same id is reported once.
                                errorPropertys[property] = iprop;
                            }
                        }
                    }
                }
                if (node is SubProcess)
                {
                    SubProcess subProcess = node as SubProcess;
                    // The same top-level property list is passed down, so nodes at any depth are
                    // compared with the outer process's properties.
                    this.CheckSubProcess(processProperty, subProcess.Nodes, errorPropertys);
                }
            }
        }

        /// <summary>
        /// 默认错误提示信息
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessPropertyRepeatDefaultMessageTemplate;
            }
        }
    }
}
