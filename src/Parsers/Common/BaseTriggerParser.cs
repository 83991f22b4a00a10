namespace VALRELIO.Workflow.Process.Parsers.Common
{
    using VALRELIO.Workflow.Process.Common;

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
}
