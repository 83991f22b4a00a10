namespace VALRELIO.Workflow.Process.Parsers
{
    using VALRELIO.Workflow.Process.Common;
    using VALRELIO.Workflow.Process.Rules;
    using VALRELIO.Workflow.Process.Parsers.Common;

    ///<summary>
    ///流程解析器：the process element of a definition. Besides its nodes it maps the version,
    ///status, times, module, creator and modifier, the orgs and urgers, the start and notice
    ///rules and the UI.<see cref="Process"/>
    ///</summary>
    public class ProcessParser : NodeContainerParser
    {
        private ParserFactory _parserFactory;

        /// <summary>
        /// The process parser makes the factory that every parser below it comes from.
        /// </summary>
        public ProcessParser()
        {
            _parserFactory = new ParserFactory(this);
            Factory = _parserFactory;
        }

        /// <summary>
        /// Once the whole tree is read, Init runs on every parser made for it, so that references
        /// by code find units defined anywhere in the document.
        /// </summary>
        public override void XMLToObject(IXMLNode rootNode)
        {
            base.XMLToObject(rootNode);
            _parserFactory.Init();
        }

        protected override object DoCreateObject()
        {
            return new Process();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            ProcessObject.Version = _content.GetAttributeIntValue("version", ProcessObject.Version);
            ProcessObject.Status = _content.GetAttributeStringValue("status", ProcessObject.Status);
            ProcessObject.CreateTime = _content.GetAttributeStringValue("createTime", ProcessObject.CreateTime);
            ProcessObject.ModifyTime = _content.GetAttributeStringValue("modifyTime", ProcessObject.ModifyTime);
            ProcessObject.ModuleFCode = _content.GetAttributeStringValue("moduleFCode", ProcessObject.ModuleFCode);
            ProcessObject.ModuleFName = _content.GetAttributeStringValue("moduleFName", ProcessObject.ModuleFName);
        }

        /// <summary>
        /// The creator, the modifier and the UI are filled in place.
        /// </summary>
        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            if (node.GetName().Equals("creator"))
            {
                parser.Object = ProcessObject.Creator;
            }
            else if (node.GetName().Equals("modifier"))
            {
                parser.Object = ProcessObject.Modifier;
            }
            else if (parser is UIParser)
            {
                parser.Object = ProcessObject.UI;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            object o = parser.Object;
            if (o is StartRule)
            {
                ProcessObject.AddStartRule((StartRule)o);
            }
            else if (o is NoticeRule)
            {
                ProcessObject.AddNoticeRule((NoticeRule)o);
            }
            else if (node.GetName().Equals("org"))
            {
                ProcessObject.AddOrg((Executor)o);
            }
            else if (node.GetName().Equals("urger"))
            {
                ProcessObject.AddUrger((Executor)o);
            }
            // The creator, the modifier and the UI were filled in place.
            else if (!(o is Executor || o is UI))
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeIntValue("version", ProcessObject.Version, 0);
            _content.SetAttributeStringValue("status", ProcessObject.Status, "");
            _content.SetAttributeStringValue("createTime", ProcessObject.CreateTime, "");
            _content.SetAttributeStringValue("modifyTime", ProcessObject.ModifyTime, "");
            _content.SetAttributeStringValue("moduleFCode", ProcessObject.ModuleFCode, "");
            _content.SetAttributeStringValue("moduleFName", ProcessObject.ModuleFName, "");
            if (ProcessObject.Creator != null && ProcessObject.Creator.Enabled) DoSerializeObject(ProcessObject.Creator, "creator");
            if (ProcessObject.Modifier != null && ProcessObject.Modifier.Enabled) DoSerializeObject(ProcessObject.Modifier, "modifier");
            DoSerializeList(ProcessObject.Orgs, "org", true);
            DoSerializeList(ProcessObject.Urgers, "urger", true);
            DoSerializeList(ProcessObject.StartRules, "", false);
            DoSerializeList(ProcessObject.NoticeRules, "", false);
            if (ProcessObject.UI.Enabled) DoSerializeObject(ProcessObject.UI, "");
        }

        public override void Clear()
        {
            base.Clear();
            ProcessObject.Orgs.Clear();
            ProcessObject.Urgers.Clear();
            ProcessObject.StartRules.Clear();
            ProcessObject.NoticeRules.Clear();
            ProcessObject.UI.Clear();
        }

        public Process ProcessObject
        {
            get { return (Process)Object; }
        }
    }
}
