namespace VALRELIO.Workflow.Common.Validators
{
    /// <summary>
    /// Separator of object paths and captions, for example Nodes["A"]/Code.
    /// </summary>
    public static class ProcessPath
    {
        public const char ProcessPathSeparatorChar = '/';
        public const string ProcessPathSeparator = "/";
        /// <summary>
        /// A caption equal to this hides its level in the readable path.
        /// </summary>
        public const string ProcessPathNull = "~";

        /// <summary>
        /// Joins two parts with one separator; an empty part gives the other unchanged.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1))
            {
                return path2 ?? "";
            }
            if (string.IsNullOrEmpty(path2))
            {
                return path1;
            }
            if (path1.EndsWith(ProcessPathSeparator) || path2.StartsWith(ProcessPathSeparator))
            {
                return path1 + path2;
            }
            return path1 + ProcessPathSeparator + path2;
        }
    }

    /// <summary>
    /// Marks a field that is not part of the saved object, such as the owner links.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class XStreamOmitFieldAttribute : System.Attribute
    {
    }
}
