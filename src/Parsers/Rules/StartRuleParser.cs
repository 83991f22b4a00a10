/*
 * Reads and writes process start rules, and through a subclass call-activity rules that add an
 * instances setting. Priority, calendar and predefined settings are objects owned by the rule.
 * Before their child elements are parsed, the existing object is handed to the child parser, and
 * on writing each one is emitted only when Enabled. Topics, content, process-instance attributes
 * and urgers are collected after each child is parsed.
 */
using System;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Parsers.XML;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Parsers.Common;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    public class StartRuleParser:RuleParser
    {
        protected override object DoCreateObject()
        {
            return new StartRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // Priority's value is always overwritten, with an empty string when the attribute is
            // missing; a priority child element is parsed into the same object.
            StartRule.Priority.Value = _content.GetAttributeStringValue("priority", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();


            DoSerializeDinctionary(StartRule.Topics.Values, "topics", true);
            DoSerializeDinctionary(StartRule.Content.Values, "content", true);
            if (StartRule.Priority.Enabled) DoSerializeObject(StartRule.Priority, "priority");
            if(StartRule.Calendar.Enabled) DoSerializeObject(StartRule.Calendar, "");
            DoSerializeDinctionary(StartRule.PIAttributes, "", true);
            DoSerializeList(StartRule.Urgers, "urger", true);
            if (StartRule.Predefined.Enabled) DoSerializeObject(StartRule.Predefined, "predefined");


        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // The calendar is matched by parser type and the others by element name; because the
            // calendar test comes first, a calendar parser always receives StartRule.Calendar
            // whatever its element is called.
            if (parser is CalendarParser)
            {
                parser.Object = StartRule.Calendar;
            }
            else if (node.GetName().Equals("predefined"))
            {
                parser.Object = StartRule.Predefined;
            }
            else if (node.GetName().Equals("priority"))
            {
                parser.Object = StartRule.Priority;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // The type test comes first, so any child that yields a TaskAttribute becomes a
            // process-instance attribute even if its element is named topics, content or urger;
            // the remaining casts throw when the parsed object has another type.
            if (parser.Object is TaskAttribute)
            {
                StartRule.AddPIAttribute((TaskAttribute)parser.Object);
            }
            else if (node.GetName().Equals("topics"))
            {
                StartRule.Topics.AddObject((Expression)parser.Object);
            }
            else if (node.GetName().Equals("content"))
            {
                StartRule.Content.AddObject((Expression)parser.Object);
            }
            else if (node.GetName().Equals("urger"))
            {
                StartRule.Urgers.Add((Executor)parser.Object);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        /// <summary>
        /// Urgers are only ever appended to by this parser, so they are emptied here to keep a
        /// later parse from accumulating entries; priority is reset alongside them.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            StartRule.Priority.Clear();
            StartRule.Urgers.Clear();
        }

        public override void Init()
        {
            base.Init();
        }

        public StartRule StartRule
        {
            get { return (StartRule)_object; }
        }
    }

    public class CallActivityRuleParser : StartRuleParser
    {
        protected override object DoCreateObject()
        {
            return new CallActivityRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // A missing instances attribute keeps the current value, and an empty value is not
            // written back.
            CallActivityRule.Instnaces = _content.GetAttributeStringValue("instances", CallActivityRule.Instnaces);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("instances", CallActivityRule.Instnaces, "");
        }

        public CallActivityRule CallActivityRule
        {
            get { return (CallActivityRule)_object; }
        }
    }
}
