/*
 * Contract for types that hand back a UI object through GetUI.
 */
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process
{
    public interface IUISupport
    {
        UI GetUI();
    }
}
