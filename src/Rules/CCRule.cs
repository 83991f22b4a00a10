/*
 * Publicly exposes the executor lists inherited from BaseUserRule, and reports through CreateTask
 * that this rule creates no task.
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Rules
{
    public class CCRule : BaseUserRule
    {
        /// <summary>
        /// Constant false; no field or setting changes it.
        /// </summary>
        public Boolean CreateTask()
        {
            return false;
        }

        #region Processlist Properties

        public ProcessList<Executor> Executors
        {
            get { return base.Executors; }
        }

        public ProcessList<Executor> ExecutorRanges
        {
            get { return base.ExecutorRanges; }
        }

        #endregion
    }
}
