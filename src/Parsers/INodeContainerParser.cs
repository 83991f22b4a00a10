/*
 * Contract for parsers that carry a readable and writable IncludeNodes flag.
 */
namespace VALRELIO.Workflow.Process.Parsers
{
    public interface INodeContainerParser
    {
        bool IncludeNodes { get; set; }
    }
}
