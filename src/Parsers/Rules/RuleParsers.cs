/*
 * Concrete parsers for the rule kinds and for unit reference lists, each creating its model object
 * in DoCreateObject and extending the abstract rule parsers with its own attributes and children.
 * Reading keeps an attribute's current value when it is absent, hands existing member objects to
 * child parsers to fill in place, and collects repeated children after they are parsed. Writing
 * emits the same attribute and element names, so a written rule reads back through the factory's
 * names and aliases. UnitsRefParser alone defers work to Init, turning a code list into units only
 * after the whole process tree has been read.
 */
using System;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Parsers.Common;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    /// <summary>
    /// Maps an advance rule: its flags, the "advanceCondition" and the "predefined", "jump" and
    /// "adhoc" unit references filled in place, and the error messages.
    /// </summary>
    public class AdvanceRuleParser : RuleParser
    {
        protected override object DoCreateObject()
        {
            return new AdvanceRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // Each flag keeps the object's current value when its attribute is missing.
            AdvanceRule.Force = _content.GetAttributeBoolValue("force", AdvanceRule.Force);
            AdvanceRule.WaitParallel = _content.GetAttributeBoolValue("waitParallel", AdvanceRule.WaitParallel);
            AdvanceRule.JoinParallel = _content.GetAttributeBoolValue("joinParallel", AdvanceRule.JoinParallel);
            AdvanceRule.CancelParallel = _content.GetAttributeBoolValue("cancelParallel", AdvanceRule.CancelParallel);
            AdvanceRule.CacheControl = _content.GetAttributeBoolValue("cacheControl", AdvanceRule.CacheControl);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeBoolValue("force", AdvanceRule.Force, false);
            _content.SetAttributeBoolValue("waitParallel", AdvanceRule.WaitParallel, false);
            _content.SetAttributeBoolValue("joinParallel", AdvanceRule.JoinParallel, false);
            _content.SetAttributeBoolValue("cancelParallel", AdvanceRule.CancelParallel, false);
            _content.SetAttributeBoolValue("cacheControl", AdvanceRule.CacheControl, false);
            // These element names must match the factory aliases. "advanceCondition" reads back
            // through ConditionParser, "errorMessage" through ExpressionParser, and "predefined",
            // "jump" and "adhoc" through UnitsRefParser.
            if (AdvanceRule.AdvanceCondition.Enabled) DoSerializeObject(AdvanceRule.AdvanceCondition, "advanceCondition");
            DoSerializeDinctionary(AdvanceRule.ErrorMessages.Values, "errorMessage", true);
            if (AdvanceRule.Predefined.Enabled) DoSerializeObject(AdvanceRule.Predefined, "predefined");
            if (AdvanceRule.Jump.Enabled) DoSerializeObject(AdvanceRule.Jump, "jump");
            if (AdvanceRule.Adhoc.Enabled) DoSerializeObject(AdvanceRule.Adhoc, "adhoc");
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // The name is read once and compared in turn; the four in-place members are matched
            // before control falls back to RuleParser, which handles the plain "condition".
            string name = node.GetName();
            if (name.Equals("advanceCondition"))
            {
                parser.Object = AdvanceRule.AdvanceCondition;
            }
            else if (name.Equals("predefined"))
            {
                parser.Object = AdvanceRule.Predefined;
            }
            else if (name.Equals("jump"))
            {
                parser.Object = AdvanceRule.Jump;
            }
            else if (name.Equals("adhoc"))
            {
                parser.Object = AdvanceRule.Adhoc;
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
                // Each errorMessage child is a separate expression added through AddErrorMessage;
                // the in-place members need no step here.
                AdvanceRule.AddErrorMessage((Expression)parser.Object);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        public AdvanceRule AdvanceRule
        {
            get { return (AdvanceRule)_object; }
        }
    }

    /// <summary>
    /// Maps a trans rule: mode and the advance mode, which "advanceTo" holds as in a back rule.
    /// </summary>
    public class TransRuleParser : BaseUserRuleParser2
    {
        protected override object DoCreateObject()
        {
            return new TransRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // Both attributes keep their current values when missing.
            TransRule.Mode = _content.GetAttributeStringValue("mode", TransRule.Mode);
            TransRule.ThenAdvanceMode = _content.GetAttributeStringValue("advanceTo", TransRule.ThenAdvanceMode);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("mode", TransRule.Mode, "");
            _content.SetAttributeStringValue("advanceTo", TransRule.ThenAdvanceMode, "prev");
        }

        public TransRule TransRule
        {
            get { return (TransRule)_object; }
        }
    }

    /// <summary>
    /// A copy rule has nothing beyond the user rule base.
    /// </summary>
    public class CCRuleParser : BaseUserRuleParser
    {
        protected override object DoCreateObject()
        {
            return new CCRule();
        }
    }

    /// <summary>
    /// Maps a tips rule and its createTask flag, which is true unless turned off.
    /// </summary>
    public class TipsRuleParser : BaseUserRuleParser
    {
        protected override object DoCreateObject()
        {
            return new TipsRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // A missing attribute keeps the current CreateTask value.
            TipsRule.CreateTask = _content.GetAttributeBoolValue("createTask", TipsRule.CreateTask);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeBoolValue("createTask", TipsRule.CreateTask, true);
        }

        public TipsRule TipsRule
        {
            get { return (TipsRule)_object; }
        }
    }

    /// <summary>
    /// Maps a trigger rule: mode, lock and the approval filled in place.
    /// </summary>
    public class TriggerRuleParser : BaseUserRuleParser2
    {
        protected override object DoCreateObject()
        {
            return new TriggerRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            TriggerRule.Mode = _content.GetAttributeStringValue("mode", TriggerRule.Mode);
            // Mode and Lock keep their current values when their attributes are missing.
            TriggerRule.Lock = _content.GetAttributeBoolValue("lock", TriggerRule.Lock);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("mode", TriggerRule.Mode, "");
            _content.SetAttributeBoolValue("lock", TriggerRule.Lock, true);
            // Written with no Enabled check and no element name, unlike the calendar and UI in
            // BaseUserRuleParser2.
            DoSerializeObject(TriggerRule.Approval);
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Matched by parser type, so any element that builds an ApprovalParser fills the
            // rule's own Approval.
            if (parser is ApprovalParser)
            {
                parser.Object = TriggerRule.Approval;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        public TriggerRule TriggerRule
        {
            get { return (TriggerRule)_object; }
        }
    }

    /// <summary>
    /// Maps a vote rule; its vote is filled in place.
    /// </summary>
    public class VoteRuleParser : RuleParser
    {
        protected override object DoCreateObject()
        {
            return new VoteRule();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            // As with the approval in TriggerRuleParser, the vote is written with no Enabled
            // check.
            DoSerializeObject(VoteRule.Vote);
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Matched by parser type, so the rule's existing Vote is filled rather than a new one
            // being created.
            if (parser is VoteParser)
            {
                parser.Object = VoteRule.Vote;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        public VoteRule VoteRule
        {
            get { return (VoteRule)_object; }
        }
    }

    /// <summary>
    /// Maps an approval rule; its approval is filled in place.
    /// </summary>
    public class ApprovalRuleParser : RuleParser
    {
        protected override object DoCreateObject()
        {
            return new ApprovalRule();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            DoSerializeObject(ApprovalRule.Approval);
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            if (parser is ApprovalParser)
            {
                // Matched by parser type, so the rule's existing Approval is filled rather than a
                // new one being created.
                parser.Object = ApprovalRule.Approval;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        public ApprovalRule ApprovalRule
        {
            get { return (ApprovalRule)_object; }
        }
    }

    /// <summary>
    /// Maps a list of unit references: the enabled flag, and the units as a semicolon-joined list
    /// of codes in "units", resolved in Init as a back rule's "toUnits".
    /// </summary>
    public class UnitsRefParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new UnitsRef();
        }

        protected override void DoParseAttribute()
        {
            // Does not call base. A missing attribute keeps the current Enabled value, and the
            // unit list is not read here but in Init, after the whole tree is parsed.
            UnitsRef.Enabled = _content.GetAttributeBoolValue("enabled", UnitsRef.Enabled);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeBoolValue("enabled", UnitsRef.Enabled, false);
            // Worked example: units with codes A and B give ";A;B", and Init drops the resulting
            // empty first entry. With no units the result is "", the value passed as the default.
            string codes = "";
            for (int i = 0; i < UnitsRef.Units.Count; i++)
            {
                codes += ";" + UnitsRef.Units[i].Code;
            }
            _content.SetAttributeStringValue("units", codes, "");
        }

        public override void Init()
        {
            base.Init();

            // Reads the attribute again from the stored content rather than from the object, so
            // this needs the _content kept from the first pass. ";A;B" splits to A and B, and ";;"
            // splits to nothing.
            string[] ids = _content.GetAttributeStringValue("units", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ids.Length; i++)
            {
                // Process was set by the factory in DoCreateParser. A code with no matching unit
                // gives null and is skipped without error, so the list can end up shorter than the
                // codes.
                Unit unit = Process.TryGetUnitByID(ids[i], true);
                if (unit != null) UnitsRef.Units.Add(unit);
            }
        }

        public UnitsRef UnitsRef
        {
            get { return (UnitsRef)Object; }
        }
    }
}
