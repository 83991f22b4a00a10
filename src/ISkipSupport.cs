/*
 * Contract for types that expose a string value through GetSkip.
 */
namespace VALRELIO.Workflow.Process
{
    public interface ISkipSupport
    {
        string GetSkip();
    }
}
