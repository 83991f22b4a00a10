namespace VALRELIO.Workflow.Common.Validators
{
    /// <summary>
    /// An object that knows its owner and the member it is held under, so that validation results
    /// can be located by an object path and a readable path of captions.
    /// </summary>
    public interface IOwnerAware
    {
        IOwnerAware Owner { get; set; }
        string MemberName { get; set; }
        /// <summary>
        /// The list or dictionary that holds the object, and its index or key there.
        /// </summary>
        IOwnerAware GroupOwner { get; set; }
        object GroupMemberName { get; set; }
        string ObjectPath { get; }
        string ObjectPathName { get; }
        bool IgnoreObjectPathName { get; }
        string GetValidatorName();
        string GetValidatorNodeFullName();
    }
}
