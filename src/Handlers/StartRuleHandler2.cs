/*
 * Declares a handler type that adds no members to Handler.
 */
namespace VALRELIO.Workflow.Process.Handlers
{
    public class StartRuleHandler2 : Handler
    {
      
    }
}
