/*
 * A HandlerTask that adds no members; its handler and Init come from the base.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process.Tasks
{
    public class MailTask : HandlerTask    
    {
    }
}
