/*
 * Runs attribute-driven validation on a process node and gives each failure a key and a display
 * caption built from the node's owner paths. On first use, Validate sets the resource prefixes and
 * registers ProcessValidationResultKeyCreator; it can detach the node from its parents for the
 * run. ResultFormatKey then tidies separators before the results are wrapped. The static
 * ShowResultUriCaption decides whether captions use name resources. The init flag, the last
 * validation type and an in-memory log are shared statics; the log grows with each Validate until
 * ProcessValidationOutLog writes and empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Common.Validators;

using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Reflection;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// Builds each result's ValidationURI: the key comes from ObjectPath segments, and the caption
    /// comes from ObjectPathName segments or name resources.
    /// </summary>
    public class ProcessValidationResultKeyCreator : IValidationResultKeyCreator
    {
        public ValidationURI CreateKey(object value, IMember member, object target, IType type)
        {
            return CreateKey(value, member, target, type, string.Empty);
        }
        /// <summary>
        /// Returns null for a null value, or for a member name that the value's runtime type has no
        /// property for.
        /// </summary>
        public ValidationURI CreateKey(object value, IMember member, object target, IType type, string memberName)
        {
            #region Node                       
            if (value == null)
            {
                return null;
            }
            // A null name is treated as empty, which requests the key of the value itself.
            if (memberName == null)
            {
                memberName = "";
            }
            string captionName = null;
            // A named member that the value's type does not declare produces no key; an empty
            // name gives the key of the value itself.
            PropertyInfo property = value.GetType().GetProperty(memberName);
            if (property == null && memberName != "")
            {
                return null;
            }
            if (property != null)
            {
                // The value is read only so that an exception thrown by the property getter
                // still surfaces here.
                property.GetValue(value, null);
            }
            // The caption lookup combines the validator type's full name with the member name, so
            // it runs only with a non-null type and captions switched on; a missing resource falls
            // back to the member name, and ProcessPathNull gives an empty caption.
            if (value is IOwnerAware)
            {
                IOwnerAware node = value as IOwnerAware;
                if (type != null)
                {
                    if (VALRELIO.Workflow.Process.Validators.ProcessValidation.ShowResultUriCaption)
                    {
                        captionName = ProcessValidationNameResources.GetNameResources(type.FullName + "." + memberName);
                    }
                }
                if (string.IsNullOrEmpty(captionName))
                {
                    captionName = memberName;
                }
                else if (captionName == VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathNull)
                {
                    captionName = "";
                }
                // The key always comes from ObjectPath; the caption equals the key unless
                // ShowResultUriCaption is on, in which case ObjectPathName is joined with the
                // caption name.
                string objectPath = Combine(node.ObjectPath, memberName);
                string objectPathName = objectPath;
                if (VALRELIO.Workflow.Process.Validators.ProcessValidation.ShowResultUriCaption)
                {
                    objectPathName = Combine(node.ObjectPathName, captionName);
                }
                return new ValidationURI(objectPath, objectPathName);
            }
            else if(!string.IsNullOrEmpty(memberName))
            {
                // captionName is still null on this branch, so the caption is the member name;
                // both parts start at the separator.
                return new ValidationURI(Combine(ProcessPath.ProcessPathSeparator, memberName), Combine(ProcessPath.ProcessPathSeparator, captionName==null?memberName:captionName));
            }
            else
            {
                // A value that is not IOwnerAware and has no member name maps to the root
                // separator for both key and caption.
                return new ValidationURI(ProcessPath.ProcessPathSeparator, ProcessPath.ProcessPathSeparator);
            }
            #endregion
        }
        public string Combine(string path1, string path2)
        {
            return VALRELIO.Workflow.Common.Validators.ProcessPath.Combine(path1, path2);
        }
    }
    public class ProcessValidationResults
    {
        /// <summary>
        /// The constructor replaces this list with the one it is given, keeping that reference
        /// rather than copying it.
        /// </summary>
        private List<ValidationResult> _validationResults = new List<ValidationResult>();
        public List<ValidationResult> Results
        {
            get { return _validationResults; }
        }
        public int Count
        {
            get
            {
                return _validationResults.Count;
            }
        }
        /// <summary>
        /// Valid means the list holds no results at all; Count and IsValid read the list directly
        /// and so need it non-null, whereas the string methods check for null.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _validationResults.Count == 0;
            }
        }
        public ProcessValidationResults(List<ValidationResult> validationResults)
        {
            _validationResults = validationResults;
        }
        /// <summary>
        /// Each result becomes a line break followed by Caption:Message, so non-empty output begins
        /// with a line break and an empty list gives an empty string.
        /// </summary>
        public string ToFullString()
        {
            string sValue = "";
            if (Results != null)
            {
                for (int i = 0; i < Results.Count; i++)
                {
                    sValue += "\r\n" + this.Results[i].ValidationUri.Caption + ":" + this.Results[i].Message;
                }
            }
            return sValue;
        }
        /// <summary>
        /// Same format as ToFullString, but the i &lt; 1 bound keeps only the first result.
        /// </summary>
        public string ToShortString()
        {
            string sValue = "";
            if (Results != null)
            {
                for (int i = 0; i < Results.Count && i < 1; i++)
                {
                    sValue += "\r\n" + this.Results[i].ValidationUri.Caption + ":" + this.Results[i].Message;
                }
            }
            return sValue;
        }
    }
    public static class ProcessValidation
    {
        /// <summary>
        /// Set by the first Validate after the resources and key creator are initialized; later
        /// calls skip that step.
        /// </summary>
        private static bool bHaveInit = false;

        /// <summary>
        /// Holds the type passed to the most recent Validate; each call overwrites it, and it stays
        /// set after the call ends.
        /// </summary>
        private static ProcessValidationType _processValidationType;
        public static ProcessValidationType ProcessValidationType
        {
            get { return ProcessValidation._processValidationType; }
        }

        /// <summary>
        /// When false, the key creator neither looks up name resources nor builds captions from
        /// ObjectPathName, so each caption equals its key.
        /// </summary>
        private static bool _showResultUriCaption = true;
        public static bool ShowResultUriCaption
        {
            get { return _showResultUriCaption; }
            set { _showResultUriCaption = value; }
        }
        /// <summary>
        /// Each Validate adds a begin entry and an end entry, and only ProcessValidationOutLog
        /// empties the list.
        /// </summary>
        public static List<string> arrLog = new List<string>();
        public static void ProcessValidationWriteLog(string desc, string strModule = "VALRELIO.Workflow.Process.Validators")
        {
            string LogTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string LogLevel = "Info";
            // Each entry is four double-quoted, comma-separated fields: the time to the
            // millisecond, the fixed level Info, the module and the description.
            string strLog = "\"" + LogTime + "\",\"" + LogLevel + "\",\"" + strModule + "\",\"" + desc + "\"";
            arrLog.Add(strLog);
        }
        public static void ProcessValidationOutLog()
        {
            string strLogs = "";
            for (int i = 0; i < arrLog.Count; i++)
            {
                strLogs = strLogs + arrLog[i] + "\r\n";
            }
            // The file is overwritten rather than appended to, and the list is cleared only after
            // the write completes, so a write that throws keeps the entries.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter("d://tracelog_2.log", false, Encoding.GetEncoding("UTF-8")))
            {
                sw.Write(strLogs);
                sw.Flush();
                sw.Close();
            }
            arrLog.Clear();
        }
        /// <summary>
        /// 初始化校验资源文件名
        /// </summary>
        private static void InitResources()
        {
            // Both resource classes read their entries under this prefix; the name resources
            // supply the captions used by ObjectPathName, the key creator and GetObjectPathName.
            ProcessValidationResources.Prefix = "VALRELIO.Workflow.ProcessValidation|";
            ProcessValidationNameResources.Prefix = "VALRELIO.Workflow.ProcessValidation|";
        }
        /// <summary>
        /// 对当前节点及以下节点进行校验，allParentPath==true对上级节点也进行校验，否则不对上级节点校验（不能对Product直接进行校验，会报sColumns==null的异常）
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static ProcessValidationResults Validate(ValueChangedNotifier node, ProcessValidationType processValidationType = ProcessValidationType.System, bool allParentPath = true)
        {
            // The GUID only pairs the begin and end log entries of one call.
            string strGuid = Guid.NewGuid().ToString();
            ProcessValidationWriteLog(strGuid + " Validate Begin", "VALRELIO.Workflow.Process.Validators");
            if (!bHaveInit)
            {
                InitResources();
                // A KeyCreator that is already registered is kept, so this creator is installed
                // only when none existed at the first Validate.
                if (VALRELIO.Runtime.Validation.ValidationFactory.KeyCreator == null)
                {
                    VALRELIO.Runtime.Validation.ValidationFactory.KeyCreator =
                        new ProcessValidationResultKeyCreator();
                }
                bHaveInit = true;
            }
            _processValidationType = processValidationType;
            // With allParentPath false, the node's Owner and MemberName are blanked for the run,
            // so keys and captions start at this node instead of at the root; GroupOwner and
            // GroupMemberName are left as they are.
            VALRELIO.Workflow.Common.Validators.IOwnerAware tmpOwner = node.Owner;
            string tmpMemberName = node.MemberName;
            if (!allParentPath)
            {
                node.Owner = null;
                node.MemberName = "";
            }
            // The rules come from attributes on the node's runtime type, not on the declared
            // parameter type.
            VALRELIO.Runtime.Validation.Validator validator = VALRELIO.Runtime.Validation.ValidationFactory.CreateValidatorFromAttributes(node.GetType());
            VALRELIO.Runtime.Validation.ValidationResults results = null;
            // The node is attached again even when validation throws.
            try
            {
                results = validator.Validate(node);
                ResultFormatKey(results);
            }
            finally
            {
                if (!allParentPath)
                {
                    node.Owner = tmpOwner;
                    node.MemberName = tmpMemberName;
                }
            }
            ProcessValidationWriteLog(strGuid + " Validate End", "VALRELIO.Workflow.Process.Validators");
            // A null result from the validator yields null rather than an empty
            // ProcessValidationResults, so callers see either outcome.
            if (results == null)
            {
                return null;
            }
            else
            {
                // The results are copied into a new list before they are wrapped.
                return new ProcessValidationResults(results.Results.ToList<ValidationResult>());
            }
        }
        /// <summary>
        /// Rewrites every failed result's key and caption in place, so the returned URIs are
        /// already normalized.
        /// </summary>
        private static void ResultFormatKey(VALRELIO.Runtime.Validation.ValidationResults results)
        {
            if (results == null)
            {
                return;
            }
            if (!results.IsValid)
            {
                foreach (ValidationResult valResult in results.Results)
                {
                    #region 格式化Key
                    // Replace runs until no doubled separator remains, because a single pass over
                    // three separators in a row leaves two; afterwards only single separators are
                    // left.
                    while (valResult.ValidationUri.Key.IndexOf(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator + VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator) > -1)
                    {
                        valResult.ValidationUri.Key = valResult.ValidationUri.Key.Replace(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator + VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator, VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator);
                    }
                    // A leading separator is then removed by dropping the first character, so each
                    // key is relative to the root.
                    if (valResult.ValidationUri.Key.IndexOf(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator) == 0)
                    {
                        valResult.ValidationUri.Key = valResult.ValidationUri.Key.Substring(1);
                    }
                    #endregion

                    #region 格式化Name
                    // Captions get the same collapsing and leading-separator removal as keys.
                    while (valResult.ValidationUri.Caption.IndexOf(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator + VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator) > -1)
                    {
                        valResult.ValidationUri.Caption = valResult.ValidationUri.Caption.Replace(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator + VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator, VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator);
                    }
                    if (valResult.ValidationUri.Caption.IndexOf(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator) == 0)
                    {
                        valResult.ValidationUri.Caption = valResult.ValidationUri.Caption.Substring(1);
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// 获取对象路径，从顶层ROOT节点到当前节点..../..../..../..../
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyKey"></param>
        /// <returns></returns>
        public static string GetObjectPath(IOwnerAware obj, string propertyKey = "")
        {
            // Dots in propertyKey become separators: with ObjectPath Process and key Start.Name,
            // the result is Process, separator, Start, separator, Name.
            string objValue = obj.ObjectPath;
            if (!string.IsNullOrEmpty(propertyKey))
            {
                objValue = objValue + VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator + propertyKey.Replace(".", VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator);
            }
            return objValue;
        }

        public static string GetObjectPathName(IOwnerAware obj, string propertyKey = "")
        {
            // Unlike GetObjectPath, each segment's display name comes straight from the name
            // resources, with no fallback to the member name.
            string objValue = obj.ObjectPathName;
            if (!string.IsNullOrEmpty(propertyKey))
            {
                var tmpParentNode = (object)null;
                var arrMembers = propertyKey.Split('.');
                for (int i = 0; i < arrMembers.Length; i++)
                {
                    // Empty segments from leading, trailing or doubled dots are skipped.
                    if (arrMembers[i] == "")
                    {
                        continue;
                    }
                    if (tmpParentNode == null)
                    {
                        tmpParentNode = obj;
                    }
                    // Each segment is resolved against the value of the previous segment, so the
                    // walk follows the actual object graph. An unknown name gives an empty name.
                    PropertyInfo property = tmpParentNode.GetType().GetProperty(arrMembers[i]);
                    // Returning an empty string discards everything built so far, not only the
                    // unknown segment.
                    if(property == null)
                    {
                        return "";
                    }
                    objValue = objValue + VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator
                        + VALRELIO.Workflow.Common.Resources.ProcessValidationNameResources.GetNameResources(property.DeclaringType.FullName + "." + arrMembers[i]);
                    tmpParentNode = property.GetValue(tmpParentNode, null);
                    // When a segment's value is null, its name has already been appended and the
                    // walk stops, so any later segments are left out.
                    if(tmpParentNode == null)
                    {
                        break;
                    }
                }
            }
            return objValue;
        }
    }
    public static class Utils
    {
        /// <summary>
        /// Validates a whole process with the System type, keeping its full parent path in every
        /// key and caption.
        /// </summary>
        public static ProcessValidationResults Validate(VALRELIO.Workflow.Process.Process process)
        {
            return VALRELIO.Workflow.Process.Validators.ProcessValidation.Validate(process, ProcessValidationType.System, true);
        }
    }
}
