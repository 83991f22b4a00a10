namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// Marks an element of the workflow model.
    /// </summary>
    public interface INode
    {
    }
}
