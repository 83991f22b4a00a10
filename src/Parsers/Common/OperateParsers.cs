/*
 * Parses operations, approvals and their vote items. All three keep multilingual text in Name
 * dictionaries, which are filled through AddObject and written from their Values. OperateParser
 * routes children by element name: "ui" and "action" fill existing expressions before parsing,
 * while "name", "result" and "remark" pick the dictionary afterwards. VoteItemParser takes any
 * Name child. ApprovalParser tests for a vote item before it checks the "remark" name.
 */
namespace VALRELIO.Workflow.Process.Parsers.Common
{
    using VALRELIO.Workflow.Process.Common;

    ///<summary>
    ///操作解析器：confirm and hotkey, the multilingual names, results and remarks as "name",
    ///"result" and "remark" elements, and the "ui" and "action" expressions filled in place.
    ///<see cref="Operate"/>
    ///</summary>
    public class OperateParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new Operate();
        }

        protected override void DoParseAttribute()
        {
            // Both flags fall back to their current values. Both are written with false as the
            // default.
            Operate.Confirm = _content.GetAttributeBoolValue("confirm", Operate.Confirm);
            Operate.Hotkey = _content.GetAttributeBoolValue("hotkey", Operate.Hotkey);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeBoolValue("confirm", Operate.Confirm, false);
            _content.SetAttributeBoolValue("hotkey", Operate.Hotkey, false);
            // Names, results and remarks are written before the two expressions. Each expression
            // is written only when enabled.
            this.DoSerializeDinctionary<Name>(Operate.Names.Values, "name", true);
            this.DoSerializeDinctionary<Name>(Operate.Results.Values, "result", true);
            this.DoSerializeDinctionary<Name>(Operate.Remarks.Values, "remark", true);
            if (Operate.UI.Enabled) DoSerializeObject(Operate.UI, "ui");
            if (Operate.Action.Enabled) DoSerializeObject(Operate.Action, "action");
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            if (node.GetName().Equals("ui"))
            {
                parser.Object = Operate.UI;
                return;
            }
            if (node.GetName().Equals("action"))
            {
                parser.Object = Operate.Action;
                return;
            }
            base.DoBeforeParseChildNode(node, parser);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // The element name alone chooses the dictionary. A child under "name", "result" or
            // "remark" must yield a Name, or the cast throws.
            if (node.GetName().Equals("name"))
            {
                Operate.Names.AddObject((Name)parser.Object);
                return;
            }
            if (node.GetName().Equals("result"))
            {
                Operate.Results.AddObject((Name)parser.Object);
                return;
            }
            if (node.GetName().Equals("remark"))
            {
                Operate.Remarks.AddObject((Name)parser.Object);
                return;
            }
            // "ui" and "action" children also reach here after being filled in place, and pass to
            // the base hook.
            base.DoAfterParseChildNode(node, parser);
        }

        public Operate Operate
        {
            get { return (Operate)Object; }
        }
    }

    ///<summary>
    ///批准项解析器："item" elements with selected, trigger and proport, and their multilingual
    ///values as "name" elements.<see cref="VoteItem"/>
    ///</summary>
    public class VoteItemParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new VoteItem();
        }

        protected override void DoParseAttribute()
        {
            // selected falls back to its current value. trigger and proport fall back to empty.
            VoteItem.Selected = _content.GetAttributeBoolValue("selected", VoteItem.Selected);
            VoteItem.Trigger = _content.GetAttributeStringValue("trigger", "");
            VoteItem.Proport = _content.GetAttributeStringValue("proport", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeBoolValue("selected", VoteItem.Selected, false);
            _content.SetAttributeStringValue("trigger", VoteItem.Trigger, "");
            _content.SetAttributeStringValue("proport", VoteItem.Proport, "");
            this.DoSerializeDinctionary<Name>(VoteItem.Values.Values, "name", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Any Name child is taken, whatever its element name. OperateParser, by contrast,
            // decides by name.
            if (parser.Object is Name)
            {
                VoteItem.Values.AddObject((Name)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public VoteItem VoteItem
        {
            get { return (VoteItem)Object; }
        }
    }

    ///<summary>
    ///批准信息解析器：result and mustRemark, the remark as "remark" elements and the items.
    ///<see cref="Approval"/>
    ///</summary>
    public class ApprovalParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new Approval();
        }

        protected override void DoParseAttribute()
        {
            Approval.Result = _content.GetAttributeStringValue("result", "");
            // mustRemark falls back to its current value. result falls back to empty.
            Approval.MustRemark = _content.GetAttributeBoolValue("mustRemark", Approval.MustRemark);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("result", Approval.Result, "");
            _content.SetAttributeBoolValue("mustRemark", Approval.MustRemark, false);
            // The remark is written before the items, and both come after the two attributes.
            this.DoSerializeDinctionary<Name>(Approval.Remark.Values, "remark", true);
            this.DoSerializeList<VoteItem>(Approval.Items, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // The vote item is tested by type first, so it is added even if its element is named
            // "remark". A non-vote child named "remark" must be a Name.
            if (parser.Object is VoteItem)
            {
                // Items go through Approval.AddVoteItem, while serialization reads Approval.Items.
                Approval.AddVoteItem((VoteItem)parser.Object);
                return;
            }
            if (node.GetName().Equals("remark"))
            {
                Approval.Remark.AddObject((Name)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public Approval Approval
        {
            get { return (Approval)Object; }
        }
    }
}
