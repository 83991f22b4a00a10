namespace VALRELIO.Workflow.Process.Parsers.Common
{
    using VALRELIO.Workflow.Process.Common;
    using VALRELIO.Workflow.Process.Rules;

    ///<summary>
    ///处理触发器解析器虚类：action and mode. It reads and writes attributes only, so it also
    ///works without a factory.<see cref="BaseTrigger"/>
    ///</summary>
    public abstract class BaseTriggerParser : ParserImpl
    {
        protected override void DoParseAttribute()
        {
            BaseTrigger.Action = _content.GetAttributeStringValue("action", "");
            BaseTrigger.Mode = _content.GetAttributeStringValue("mode", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("action", BaseTrigger.Action, "");
            _content.SetAttributeStringValue("mode", BaseTrigger.Mode, "");
        }

        public BaseTrigger BaseTrigger
        {
            get { return (BaseTrigger)Object; }
        }
    }

    ///<summary>
    ///触发器解析器：action and mode, the trigger rules, and the other objects the trigger holds
    ///(such as subscribers) as child elements.<see cref="Trigger"/>
    ///</summary>
    public class TriggerParser : BaseTriggerParser
    {
        protected override object DoCreateObject()
        {
            return new Trigger();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            this.DoSerializeList<Rule>(Trigger.TriggerRules, "", false);
            this.DoSerializeList2<object>(Trigger.Objects);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            if (parser.Object is Rule)
            {
                Trigger.TriggerRules.Add((Rule)parser.Object);
                return;
            }
            Trigger.Objects.Add(parser.Object);
        }

        public override void Clear()
        {
            base.Clear();
            Trigger.TriggerRules.Clear();
            Trigger.Objects.Clear();
        }

        public Trigger Trigger
        {
            get { return (Trigger)Object; }
        }
    }
}
