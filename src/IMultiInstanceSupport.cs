/*
 * Contract for types that hand back a MultiInstance object on request.
 */
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process
{
    public interface IMultiInstanceSupport
    {
        MultiInstance GetMultiInstance();
    }
}
