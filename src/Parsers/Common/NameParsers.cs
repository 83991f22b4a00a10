namespace VALRELIO.Workflow.Process.Parsers.Common
{
    using VALRELIO.Workflow.Process.Common;

    ///<summary>
    ///单语名称解析器。<see cref="Name"/>
    ///<para>
    ///	<name lang="zh-CN" value="审批"/>
    ///</para>
    ///</summary>
    public class NameParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new Name();
        }

        protected override void DoParseAttribute()
        {
            Name.Lang = _content.GetAttributeStringValue("lang", "");
            Name.Value = _content.GetAttributeStringValue("value", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("lang", Name.Lang, "");
            _content.SetAttributeStringValue("value", Name.Value, "");
        }

        public Name Name
        {
            get { return (Name)Object; }
        }
    }

    ///<summary>
    ///名称/值对解析器：a Name with its type and name.<see cref="NamedValue"/>
    ///</summary>
    public class NamedValueParser : NameParser
    {
        protected override object DoCreateObject()
        {
            return new NamedValue();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            NamedValue.Type = _content.GetAttributeStringValue("type", "");
            NamedValue.Name = _content.GetAttributeStringValue("name", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("type", NamedValue.Type, "");
            _content.SetAttributeStringValue("name", NamedValue.Name, "");
        }

        public NamedValue NamedValue
        {
            get { return (NamedValue)Object; }
        }
    }

    ///<summary>
    ///信号解析器：name, value and type, and the signal parameters as child elements.
    ///<see cref="Signal"/>
    ///</summary>
    public class SignalParser : NamedValueParser
    {
        protected override object DoCreateObject()
        {
            return new Signal();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            this.DoSerializeList<SignalParameter>(Signal.Parameters, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            if (parser.Object is SignalParameter)
            {
                Signal.AddParameter((SignalParameter)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public override void Clear()
        {
            base.Clear();
            Signal.Parameters.Clear();
        }

        public Signal Signal
        {
            get { return (Signal)Object; }
        }
    }
}
