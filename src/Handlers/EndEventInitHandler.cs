/*
 * Declares a Handler subclass whose only member is a parameterless constructor calling the base.
 */
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Handlers
{
    public class EndEventInitHandler : Handler
    {
        public EndEventInitHandler() : base() { }
    }
}
