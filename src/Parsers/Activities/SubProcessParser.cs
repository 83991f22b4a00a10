/*
 * Reads and writes two activity types. SubProcessParser fills the sub-process's own range and
 * called data in place before their children are parsed. Afterwards it sorts finished rule objects
 * into three lists by runtime type. TipsActivityParser collects every rule child into one list.
 * Anything else goes to the ActivityParser base hooks.
 */
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Parsers.Activities
{
    /// <summary>
    /// Parser for SubProcess: its range, read and written by RangeParser, is filled in place, the
    /// data goes in "calledData" as in a call activity, and the call, notice and advance rules
    /// are sorted by rule type.
    /// </summary>
    public class SubProcessParser : ActivityParser
    {
        protected override object DoCreateObject()
        {
            return new SubProcess();
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // The range is matched by parser type, not by element name. It is checked before the
            // "calledData" name test.
            if (parser is RangeParser)
            {
                parser.Object = SubProcess.Range;
                return;
            }
            if (node.GetName().Equals("calledData"))
            {
                parser.Object = SubProcess.Data;
                return;
            }
            base.DoBeforeParseChildNode(node, parser);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // The type tests run in this order, so an object that matches more than one goes only
            // to the first list that fits.
            if (parser.Object is CallActivityRule)
            {
                SubProcess.CallActivityRules.Add((Rule)parser.Object);
                return;
            }
            if (parser.Object is NoticeRule)
            {
                SubProcess.NoticeRules.Add((Rule)parser.Object);
                return;
            }
            if (parser.Object is AdvanceRule)
            {
                SubProcess.AdvanceRules.Add((Rule)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // Data is written only when enabled, but the range on the last line always is.
            // Children come out as data, the three rule lists, then the range, whatever their
            // order was in the input.
            if (SubProcess.Data.Enabled) DoSerializeObject(SubProcess.Data, "calledData");
            DoSerializeList(SubProcess.CallActivityRules, "", false);
            DoSerializeList(SubProcess.NoticeRules, "", false);
            DoSerializeList(SubProcess.AdvanceRules, "", false);
            DoSerializeObject(SubProcess.Range);
        }

        public SubProcess SubProcess
        {
            get { return (SubProcess)_object; }
        }
    }

    /// <summary>
    /// Parser for TipsActivity: every rule child goes to the tips rules.
    /// </summary>
    public class TipsActivityParser : ActivityParser
    {
        protected override object DoCreateObject()
        {
            return new TipsActivity();
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Every object that is a Rule lands in this one list, whatever its rule type and
            // element name.
            if (parser.Object is Rule)
            {
                TipsActivity.TipsRules.Add((Rule)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            DoSerializeList(TipsActivity.TipsRules, "", false);
        }

        public TipsActivity TipsActivity
        {
            get { return (TipsActivity)_object; }
        }
    }
}
