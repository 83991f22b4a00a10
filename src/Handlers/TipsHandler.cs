/*
 * A TipsRuleHandler subtype that declares no members of its own.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Handlers
{
    public class TipsHandler : TipsRuleHandler
    {
    }

}
