// Stand-in for the maker's validation runtime (VALRELIO.Runtime.Validation): a small working
// replacement written from the library's calls, not the original.
namespace VALRELIO.Runtime.Validation.Reflection
{
    /// <summary>
    /// The member whose value is validated.
    /// </summary>
    public interface IMember
    {
    }

    /// <summary>
    /// The type that declares the validated member.
    /// </summary>
    public interface IType
    {
        string FullName { get; }
    }
}
