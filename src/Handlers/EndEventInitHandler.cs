using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Common.Helper;

namespace VALRELIO.Workflow.Process.Handlers
{
    /// <summary>
    /// Adds nothing to Handler.
    /// </summary>
    public class EndEventInitHandler : Handler
    {
        public EndEventInitHandler() : base() { }
    }
}
