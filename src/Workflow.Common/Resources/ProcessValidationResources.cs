/*
 * This supplies localized validator message templates and member captions from a ResourceManager
 * over this assembly. Each template property calls Get with no argument, so CallerMemberName makes
 * the resource key equal to the property's own name. The lookup uses CurrentUICulture at the time
 * of the read. Each Prefix setter replaces its class's manager for later reads only, and the two
 * classes hold separate managers.
 */
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace VALRELIO.Workflow.Common.Resources
{
    /// <summary>
    /// 校验消息模板：the message texts of the validators, read from the library's resource file.
    /// A template takes the checked value as {0} and the validator's arguments from {1} on.
    /// </summary>
    public static class ProcessValidationResources
    {
        /// <summary>
        /// Only the text before '|' is used, as the resource base name.
        /// </summary>
        internal const string DefaultPrefix = "VALRELIO.Workflow.ProcessValidation|";
        /// <summary>
        /// The manager is built once, when the type is first used.
        /// </summary>
        private static ResourceManager _resources = Load(DefaultPrefix);

        /// <summary>
        /// The part before '|' names the resource file that the texts come from.
        /// </summary>
        public static string Prefix
        {
            // The property is write-only, and texts already read are not refreshed.
            set { _resources = Load(value); }
        }

        internal static ResourceManager Load(string prefix)
        {
            // Split('|')[0] returns the whole prefix when there is no '|', so "A.B|x" and "A.B"
            // both load "A.B". Resources are looked up in this class's assembly.
            return new ResourceManager(prefix.Split('|')[0], typeof(ProcessValidationResources).Assembly);
        }

        private static string Get([CallerMemberName] string name = null)
        {
            // GetString returns null for a key that is not in the resource file. It throws
            // MissingManifestResourceException if the file itself cannot be found.
            return _resources.GetString(name, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Every getter reads the key equal to its own name, so renaming a property changes which
        /// text it returns.
        /// </summary>
        public static string ProcessNonNullNonNegatedDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessNonNullNegatedDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessNonNullStartUnitDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessNonNullEndUnitDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessListStartRepeatDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessListRepeatDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessListExistBoolDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessListInputUnitRepeatDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessListOutputUnitRepeatDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessInputMustNullOrEmptyDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessInputMustLengthDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessInputMustLengthMaxDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessInputMustLengthMinOneDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessInputMustLengthMinDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessInputMustLengthRangDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessOutputMustNullOrEmptyDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessOutputMustLengthDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessOutputMustLengthMaxDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessOutputMustLengthMinOneDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessOutputMustLengthMinDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessOutputMustLengthRangDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessMustLengthDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessMustLengthMaxDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessMustLengthMinDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessMustLengthRangDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessPropertyRepeatDefaultMessageTemplate { get { return Get(); } }
        /// <summary>
        /// This name has no "DefaultMessageTemplate" suffix, but it is still keyed by the name as
        /// written.
        /// </summary>
        public static string ProcessRuleAdvanceConditionErrorMessages { get { return Get(); } }
        public static string ProcessSingnalNotInListDefaultMessageTemplate { get { return Get(); } }
        public static string ProcessSingnalRepeatDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorAllNotNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorAllNotNullFormerNotNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorAllNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorAllNullFormerNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorMutexDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorMutexFormerNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorMutexFormerNotNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorNullOrNotNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorNullOrNotNullFormerNullDefaultMessageTemplate { get { return Get(); } }
        public static string SameNullOrNotNullValidatorNullOrNotNullFormerNotNullDefaultMessageTemplate { get { return Get(); } }
        /// <summary>
        /// Underscored names are keys as written too.
        /// </summary>
        public static string SameValueOrNotDefaultMessageTemplate_Same { get { return Get(); } }
        public static string SameValueOrNotDefaultMessageTemplate_Not { get { return Get(); } }
    }

    /// <summary>
    /// 校验名称：the caption of a member in readable paths, keyed "<declaring type full name>.<member>";
    /// null where the resource file has none.
    /// </summary>
    public static class ProcessValidationNameResources
    {
        /// <summary>
        /// This manager starts with the same default prefix, but ProcessValidationResources.Prefix
        /// does not change it.
        /// </summary>
        private static ResourceManager _resources = ProcessValidationResources.Load(ProcessValidationResources.DefaultPrefix);

        public static string Prefix
        {
            set { _resources = ProcessValidationResources.Load(value); }
        }

        public static string GetNameResources(string key)
        {
            // The key is used as given, and a missing key returns null.
            return _resources.GetString(key, CultureInfo.CurrentUICulture);
        }
    }
}
