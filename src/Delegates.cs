/*
 * Declares a callback type that takes one Node and returns nothing.
 */
namespace VALRELIO.Workflow.Process
{
    public delegate void NodeDelegate(Node node);
}
