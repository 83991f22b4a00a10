/*
 * Parses and writes a CallActivity element. While parsing, calledElement and calledData children
 * are read into the activity's existing sub-objects, and parsed call activity, advance and notice
 * rules are appended to its lists; other children go to the unit and node handling. Writing emits
 * the node content first, then calledElement, calledData and the three rule lists in that order.
 */
using System;
using VALRELIO.Workflow.Process.Parsers;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Parsers.Rules;
using VALRELIO.Workflow.Process.Parsers.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Activities;

namespace VALRELIO.Workflow.Process.Parsers.Activities
{
    public class CallActivityParser : ActivityParser
    {
        protected override object DoCreateObject()
        {
            return new CallActivity();
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Presetting the child parser's object makes DoBeforeParse keep it, so the XML fills
            // CalledElement in place instead of a new object; returning skips the base hook.
            if (node.GetName().Equals("calledElement"))
            {
                parser.Object = this.CallActivity.CalledElement;
                return;
            }
            if (node.GetName().Equals("calledData"))
            {
                parser.Object = this.CallActivity.Data;
                return;
            }
            base.DoBeforeParseChildNode(node, parser);
        }

        

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Rule types are checked before the base hook, so these objects never reach
            // NodeParser's type dispatch.
            if (parser.Object is CallActivityRule)
            {
                CallActivity.CallActivityRules.Add((CallActivityRule)parser.Object);
                return;
            }
            if (parser.Object is AdvanceRule)
            {
                CallActivity.AdvanceRules.Add((AdvanceRule)parser.Object);
                return;
            }
            if (parser.Object is NoticeRule)
            {
                CallActivity.NoticeRules.Add((NoticeRule)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Empties the activity's sub-objects and rule lists in place, after the node-level
        /// collections, without replacing them.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            CallActivity.CalledElement.Clear();
            CallActivity.Data.Clear();
            CallActivity.CallActivityRules.Clear();
            CallActivity.AdvanceRules.Clear();
            CallActivity.NoticeRules.Clear();
        }

        public CallActivity CallActivity
        {
            get
            {
                // Throws InvalidCastException if the parser holds an object that is not a
                // CallActivity.
                return (CallActivity)_object;
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            DoSerializeObject(this.CallActivity.CalledElement, "calledElement");
            DoSerializeObject(this.CallActivity.Data, "calledData");
            // Each list uses the element name of its first item for all of its items, as
            // DoSerializeList does.
            DoSerializeList(CallActivity.CallActivityRules);
            DoSerializeList(CallActivity.AdvanceRules);
            DoSerializeList(CallActivity.NoticeRules);
        }
    }
}
