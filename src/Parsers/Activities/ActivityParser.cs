using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Misc;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Runtime.Common.Collections;
using VALRELIO.Runtime.Common;

namespace VALRELIO.Workflow.Process.Parsers.Activities
{
    // Activity Parser
    public abstract class ActivityParser : UnitParser
    {
    }
}
