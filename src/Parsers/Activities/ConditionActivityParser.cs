/*
 * Parses and writes a ConditionActivity, whose Condition can come from a condition attribute or a
 * condition child element but is written back only as a child element.
 */
using System;
using VALRELIO.Workflow.Process.Parsers;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Parsers.Rules;
using VALRELIO.Workflow.Process.Parsers.Common;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Parsers.Activities
{
    public class ConditionActivityParser : ActivityParser
    {
        protected override object DoCreateObject()
        {
            return new ConditionActivity();
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Fills the existing Condition object; attributes are read before children, so
            // condition="a" is set first and the child element is then parsed into the same
            // object.
            if (node.GetName().Equals("condition"))
            {
                parser.Object = this.ConditionActivity.Condition;
                return;
            }
            base.DoBeforeParseChildNode(node, parser);
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            // The current value is passed as the default, so a missing attribute leaves
            // Condition.Value unchanged.
            this.ConditionActivity.Condition.Value = _content.GetAttributeStringValue("condition", this.ConditionActivity.Condition.Value);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            DoSerializeObject(ConditionActivity.Condition, "condition");
        }

        public override void Clear()
        {
            base.Clear();
            ConditionActivity.Condition.Clear();
        }

        

        public ConditionActivity ConditionActivity
        {
            get
            {
                return (ConditionActivity)_object;
            }
        }
    }
}
