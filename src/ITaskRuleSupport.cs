/*
 * Contract for types that hand back a RuleHandler through GetTaskRuleHandler.
 */
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process
{
    public interface ITaskRuleSupport
    {
        RuleHandler GetTaskRuleHandler();
    }
}
