/*
 * Reads and writes join rules and their flow entries in the same way as the fork parsers, with two
 * extra settings: a per-flow controller flag and a rule-level cancelParallel flag. Each JoinFlow
 * refers to its unit by code in unitRef, which is resolved through the process in Init. The rule
 * parser gathers every child that parsed into a JoinFlow into Flows.
 */
using System;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Parsers.XML;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    public class JoinFlowParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new JoinFlow();
        }

        protected override void DoParseAttribute()
        {
            // Missing attributes keep the flow's current values.
            JoinFlow.Must = _content.GetAttributeBoolValue("must", JoinFlow.Must);
            JoinFlow.Controller = _content.GetAttributeBoolValue("controller", JoinFlow.Controller);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            if (JoinFlow.Unit != null) _content.SetAttributeStringValue("unitRef", JoinFlow.Unit.Code, "");
            // must is omitted when true and controller when false, matching the defaults given to
            // the setters.
            _content.SetAttributeBoolValue("must", JoinFlow.Must, true);
            _content.SetAttributeBoolValue("controller", JoinFlow.Controller, false);
        }

        public override void Init()
        {
            base.Init();

            string unitRef = _content.GetAttributeStringValue("unitRef", "");
            // The unit is replaced on every Init by the lookup result, even when unitRef is absent
            // and an empty id is looked up.
            JoinFlow.Unit = Process.TryGetUnitByID(unitRef, true);
        }

        public JoinFlow JoinFlow
        {
            get { return (JoinFlow)Object; }
        }
    }

    public class JoinRuleParser : RuleParser
    {
        protected override object DoCreateObject()
        {
            return new JoinRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            JoinRule.Mode = _content.GetAttributeStringValue("mode", JoinRule.Mode);
            // A missing cancelParallel keeps the current flag, and the flag is written back only
            // when true.
            JoinRule.CancelParallel = _content.GetAttributeBoolValue("cancelParallel", JoinRule.CancelParallel);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("mode", JoinRule.Mode, "");
            _content.SetAttributeBoolValue("cancelParallel", JoinRule.CancelParallel, false);

            DoSerializeList(JoinRule.Flows, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Matching on the produced object's type means any element whose parser yields a
            // JoinFlow is added, whatever its name.
            if (parser.Object is JoinFlow)
            {
                JoinRule.Flows.Add((JoinFlow)parser.Object);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        public JoinRule JoinRule
        {
            get { return (JoinRule)Object; }
        }
    }

}
