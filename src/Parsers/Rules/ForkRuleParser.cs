/*
 * Reads and writes fork rules together with their flow entries. Each flow element becomes a
 * ForkFlow that refers to its unit by code in unitRef, and that code is resolved through the
 * process only in Init. The rule parser collects every child whose parsed object is a ForkFlow
 * into Flows and writes that list back out.
 */
using System;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Parsers.XML;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    public class ForkFlowParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new ForkFlow();
        }

        protected override void DoParseAttribute()
        {
            ForkFlow.Must = _content.GetAttributeBoolValue("must", ForkFlow.Must);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            // must is written only when false, because true is passed as the default to skip;
            // unitRef is left out when no unit is set.
            _content.SetAttributeBoolValue("must", ForkFlow.Must, true);
            if (ForkFlow.Unit != null) _content.SetAttributeStringValue("unitRef", ForkFlow.Unit.Code, "");
        }

        public override void Init()
        {
            base.Init();

            string unitRef = _content.GetAttributeStringValue("unitRef", "");
            // The unit is replaced on every Init by the lookup result, even when unitRef is absent
            // and an empty id is looked up.
            ForkFlow.Unit = Process.TryGetUnitByID(unitRef, true);
        }

        public ForkFlow ForkFlow
        {
            get { return (ForkFlow)Object; }
        }
    }

    public class ForkRuleParser : RuleParser
    {
        protected override object DoCreateObject()
        {
            return new ForkRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            ForkRule.Mode = _content.GetAttributeStringValue("mode", ForkRule.Mode);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("mode", ForkRule.Mode, "");

            DoSerializeList(ForkRule.Flows, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Children are matched by the type of object their parser produced, not by element
            // name.
            if (parser.Object is ForkFlow)
            {
                ForkRule.Flows.Add((ForkFlow)parser.Object);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        public ForkRule ForkRule
        {
            get { return (ForkRule)Object; }
        }
    }

}
