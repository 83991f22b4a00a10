using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// ICU任务
    /// </summary>
    public class ICUTask : HandlerTask
    {
    }
}
