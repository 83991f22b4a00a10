/*
 * Extends the shared user-rule parsing with an executor definition and two executor lists,
 * controllers and urgers. Both lists are filled from child elements with those names, each
 * expected to parse into an Executor. They are written back under the same element names after the
 * executor attribute.
 */
using System;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Parsers.XML;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    public class UserRuleParser : BaseUserRuleParser2
    {
        protected override object DoCreateObject()
        {
            return new UserRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // A missing executor attribute keeps the current definition, and an empty one is not
            // written out.
            UserRule.ExecutorDef = _content.GetAttributeStringValue("executor", UserRule.ExecutorDef);
            UserRule.ExecutorDef = _content.GetAttributeStringValue("executor", UserRule.ExecutorDef);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("executor", UserRule.ExecutorDef, "");
            _content.SetAttributeStringValue("executor", UserRule.ExecutorDef, "");

            DoSerializeList(UserRule.Controllers, "controller", true);
            DoSerializeList(UserRule.Urgers, "urger", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Children are told apart by element name; an element of either name whose parser
            // yields something other than an Executor makes the cast throw.
            if (node.GetName().Equals("controller"))
            {
                UserRule.Controllers.Add((Executor)parser.Object);
            }
            else if (node.GetName().Equals("urger"))
            {
                UserRule.Urgers.Add((Executor)parser.Object);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        public UserRule UserRule
        {
            get { return (UserRule)_object; }
        }
    }
}
