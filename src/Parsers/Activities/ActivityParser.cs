using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process.Parsers.Activities
{
    // Activity Parser
    public abstract class ActivityParser : UnitParser
    {
    }
}
