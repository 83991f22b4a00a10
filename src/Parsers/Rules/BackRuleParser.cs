/*
 * Maps a BackRule to and from an XML element, with scalar settings as attributes and the back
 * condition and error messages as child elements. Target units are stored as a toUnits attribute
 * of unit codes. They become Unit objects again only in Init, through the owning process, and not
 * while attributes are read. The BackRule property casts the parser's current object, so every
 * method works on the rule made by DoCreateObject or assigned by a caller.
 */
using System;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Parsers.XML;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    public class BackRuleParser : RuleParser
    {
        protected override object DoCreateObject()
        {
            return new BackRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // Each read passes the rule's current value as the default, so a missing attribute
            // leaves that field unchanged; tips is the exception and falls back to an empty
            // string.
            BackRule.ThenAdvanceMode = _content.GetAttributeStringValue("advanceTo", BackRule.ThenAdvanceMode);
            BackRule.ToRange = _content.GetAttributeStringValue("toRange", BackRule.ToRange);
            BackRule.FillParallel = _content.GetAttributeBoolValue("fillParallel", BackRule.FillParallel);
            BackRule.CancelParallel = _content.GetAttributeBoolValue("cancelParallel", BackRule.CancelParallel);
            BackRule.CacheControl = _content.GetAttributeBoolValue("cacheControl", BackRule.CacheControl);
            BackRule.Tips = _content.GetAttributeStringValue("tips", "");
            BackRule.Force = _content.GetAttributeBoolValue("force", BackRule.Force);
            // The attribute sets only the condition's Value; a backCondition child element is
            // parsed into the same Condition object through DoBeforeParseChildNode.
            BackRule.BackCondition.Value = _content.GetAttributeStringValue("backCondition", BackRule.BackCondition.Value);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            // Empty strings and values equal to the given default are not written, so force
            // appears only when false while the other flags appear only when true.
            _content.SetAttributeStringValue("advanceTo", BackRule.ThenAdvanceMode, "");
            _content.SetAttributeStringValue("toRange", BackRule.ToRange, "");
            _content.SetAttributeBoolValue("fillParallel", BackRule.FillParallel, false);
            _content.SetAttributeBoolValue("cancelParallel", BackRule.CancelParallel, false);
            _content.SetAttributeBoolValue("cacheControl", BackRule.CacheControl, false);
            _content.SetAttributeStringValue("tips", BackRule.Tips, "");
            _content.SetAttributeBoolValue("force", BackRule.Force, true);

            // Codes are joined with a leading separator, e.g. units A and B give ";A;B"; with no
            // units the string stays empty and is not written.
            string toCodes = "";
            for (int i = 0; i < BackRule.ToUnits.Count; i++)
            {
                toCodes += ";" + BackRule.ToUnits[i].Code;
            }

            _content.SetAttributeStringValue("toUnits", toCodes, "");

            DoSerializeObject(BackRule.BackCondition, "backCondition");
            DoSerializeDinctionary(BackRule.ErrorMessages.Values, "errorMessage", true);
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // The child parser receives the rule's existing BackCondition, so it is filled in
            // place rather than replaced.
            if (node.GetName().Equals("backCondition"))
            {
                parser.Object = BackRule.BackCondition;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            if (node.GetName().Equals("errorMessage"))
            {
                // Each errorMessage child must have produced an Expression; the cast throws
                // otherwise.
                BackRule.AddErrorMessage((Expression)(parser.Object));
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        public override void Init()
        {
            base.Init();

            string toUnits = _content.GetAttributeStringValue("toUnits", "");
            if (String.IsNullOrEmpty(toUnits)) return;

            // Splitting ";A;B" yields an empty first entry, which is skipped; ids that
            // TryGetUnitByID cannot resolve are dropped without error.
            string[] ids = toUnits.Split(new char[] { ';' });

            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i] == "") continue;

                Unit unit = Process.TryGetUnitByID(ids[i], true);
                if (unit != null) BackRule.ToUnits.Add(unit);
            }
        }

        public BackRule BackRule
        {
            get { return (BackRule)Object; }
        }
    }

}
