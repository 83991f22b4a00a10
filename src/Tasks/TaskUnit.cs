/*
 * Adds an async flag to Unit, and satisfies the skip and multi-instance interfaces by returning
 * the inherited Skip and MultiInstance values through GetSkip and GetMultiInstance.
 */
using VALRELIO.Workflow.Process.Validators;
using System.Xml.Serialization;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 任务单元
    /// </summary>
    public class TaskUnit : Unit, ISkipSupport, IMultiInstanceSupport
    {
        private bool _async;

        public bool Async
        {
            get { return _async; }
            set { _async = value; }
        }

        public string GetSkip()
        {
            return Skip;
        }

        public MultiInstance GetMultiInstance()
        {
            return MultiInstance;
        }
    }
}
