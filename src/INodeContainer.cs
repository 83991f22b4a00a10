/*
 * Contract for types that hold nodes in a string-keyed ProcessDictionary, with adding, removing
 * and generic lookup by ID, where the includeNodes flag defaults to true.
 */
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process
{
    public interface INodeContainer
    {
        ProcessDictionary<string, Node> Nodes { get; }
        void AddNode(Node node);
        void RemoveNode(Node node);
        T TryGetNodeByID<T>(string id, bool includeNodes = true) where T : Node;
        T GetNodeByID<T>(string id, bool includeNodes = true) where T : Node;
    }
}
