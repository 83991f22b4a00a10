/*
 * Reports a task node that has no UI URL when no enclosing container supplies one either.
 * DoValidate acts only when currentTarget is a Node. CheckUI tests the node's own URL, and only
 * when that is empty does CheckParentProcess climb through ProcessRange containers until one has a
 * URL or a Process is reached. A result is logged against the incoming URI when both checks fail.
 */
using System;

using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Process.Activities;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 验证指定对象是否非空验证器
    /// </summary>
    public class ProcessUIValidator : Validator
    {
        private bool _needGetTarget;

        /// <summary>
        /// 初始化验证器
        /// </summary>
        public ProcessUIValidator()
            : this(false)
        { }

        /// <summary>
        /// 初始化验证器
        /// </summary>
        /// <param name="needGetTarget"></param>
        public ProcessUIValidator(bool needGetTarget)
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
            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessUIValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object target = objectToValidate;
            if (this._needGetTarget)
            {
                target = currentTarget;
            }

            if (target != null && currentTarget != null)
            {
                // && short-circuits, so the container chain is walked only for a node whose own
                // URL is empty.
                if (currentTarget is Node && !CheckUI(currentTarget as Node) && !this.CheckParentProcess(currentTarget as Node))
                {
                    LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                }
            }

            ProcessValidation.ProcessValidationWriteLog(sGuid + " ProcessUIValidator End", "VALRELIO.Workflow.Process.Validators");
        }


        /// <summary>
        /// Returns false only for the four listed task types when their UI URL is empty; any other
        /// node type counts as having a UI and is never reported.
        /// </summary>
        private bool CheckUI(Node node)
        {
            if (node is VALRELIO.Workflow.Process.Tasks.ApprovalTask)
            {
                return !string.IsNullOrEmpty((node as VALRELIO.Workflow.Process.Tasks.ApprovalTask).UI.URL.Value);
            }
            else if (node is VALRELIO.Workflow.Process.Tasks.VoteTask)
            {
                return !string.IsNullOrEmpty((node as VALRELIO.Workflow.Process.Tasks.VoteTask).UI.URL.Value);
            }
            else if (node is VALRELIO.Workflow.Process.Tasks.UserTask)
            {
                return !string.IsNullOrEmpty((node as VALRELIO.Workflow.Process.Tasks.UserTask).UI.URL.Value);
            }
            else if (node is VALRELIO.Workflow.Process.Tasks.FreeTask)
            {
                return !string.IsNullOrEmpty((node as VALRELIO.Workflow.Process.Tasks.FreeTask).UI.URL.Value);
            }
            return true;
        }

        /// <summary>
        /// E.g. a UserTask inside a ProcessRange with no URL, itself inside a Process whose URL is
        /// set, returns true, so nothing is logged.
        /// </summary>
        private bool CheckParentProcess(Node node)
        {
            NodeContainer parentProcess = node.Container;
            // A Process ends the climb, and its URL decides the result.
            if (parentProcess is Process)
            {
                return !string.IsNullOrEmpty((parentProcess as Process).UI.URL.Value);
            }
            else if (parentProcess is ProcessRange)
            {
                ProcessRange range = (parentProcess as ProcessRange);
                if (!string.IsNullOrEmpty(range.UI.URL.Value))
                {
                    return true;
                }
                else
                {
                    // Recursion passes the range itself, so its own container is checked next; a
                    // range inside a range inside a Process checks each range and then the
                    // Process.
                    return this.CheckParentProcess(parentProcess);
                }
            }
            // Any other container kind counts as supplying a UI.
            return true;
        }

        /// <summary>
        /// 默认错误提示信息
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessNonNullNonNegatedDefaultMessageTemplate;
            }
        }
    }
}
