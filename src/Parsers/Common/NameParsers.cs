/*
 * Parses the name-and-value family. NameParser reads lang and value. Each subclass calls its base
 * read and write first and then adds its own attributes, so a SignalParser element carries lang,
 * value, type and name plus parameter children. The parameter parsers differ only in the object
 * they create. That type decides which owner accepts a parameter: signals take SignalParameter,
 * services take ServiceParameter and executors take ExecutorParameter, each by a type test.
 */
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
            // Both attributes fall back to empty strings, not to the current values.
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
            // NamedValue.Name is the string attribute "name". It is distinct from the Name-typed
            // property of the base parser, which returns this same object.
            NamedValue.Type = _content.GetAttributeStringValue("type", "");
            NamedValue.Name = _content.GetAttributeStringValue("name", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("type", NamedValue.Type, "");
            // type and name are written after lang and value.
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
            // Parameters are written after the lang, value, type and name attributes.
            this.DoSerializeList<SignalParameter>(Signal.Parameters, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Only the SignalParameter type passes this test. ServiceParameter and
            // ExecutorParameter children go to the base hook.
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

    ///<summary>
    ///自定义属性解析器：a named value with its id and description.<see cref="Attribute"/>
    ///</summary>
    public class AttributeParser : NamedValueParser
    {
        protected override object DoCreateObject()
        {
            return new Attribute();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            // id and description fall back to empty. The base has already read lang, value, type
            // and name.
            Attribute.ID = _content.GetAttributeStringValue("id", "");
            Attribute.Description = _content.GetAttributeStringValue("description", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("id", Attribute.ID, "");
            _content.SetAttributeStringValue("description", Attribute.Description, "");
        }

        public Attribute Attribute
        {
            get { return (Attribute)Object; }
        }
    }

    ///<summary>
    ///流程属性解析器：a named value with its id, must flag, default value, description and kind.
    ///Scripts hold properties as "propertyRef" elements.<see cref="Property"/>
    ///</summary>
    public class PropertyParser : NamedValueParser
    {
        protected override object DoCreateObject()
        {
            return new Property();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            Property.ID = _content.GetAttributeStringValue("id", "");
            // Must is the only field here that falls back to its current value. The strings fall
            // back to empty.
            Property.Must = _content.GetAttributeBoolValue("must", Property.Must);
            Property.DefaultValue = _content.GetAttributeStringValue("defaultValue", "");
            Property.Description = _content.GetAttributeStringValue("description", "");
            Property.Kind = _content.GetAttributeStringValue("kind", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("id", Property.ID, "");
            // must is written with false as its default, while reading falls back to the
            // property's current value.
            _content.SetAttributeBoolValue("must", Property.Must, false);
            _content.SetAttributeStringValue("defaultValue", Property.DefaultValue, "");
            _content.SetAttributeStringValue("description", Property.Description, "");
            _content.SetAttributeStringValue("kind", Property.Kind, "");
        }

        public Property Property
        {
            get { return (Property)Object; }
        }
    }

    ///<summary>
    ///任务自定义属性解析器：lang and value, with the id and name.<see cref="TaskAttribute"/>
    ///</summary>
    public class TaskAttributeParser : NameParser
    {
        protected override object DoCreateObject()
        {
            return new TaskAttribute();
        }

        protected override void DoParseAttribute()
        {
            // This parser derives from NameParser, not NamedValueParser, so no type attribute is
            // read. The name is read here directly.
            base.DoParseAttribute();
            TaskAttribute.ID = _content.GetAttributeStringValue("id", "");
            TaskAttribute.Name = _content.GetAttributeStringValue("name", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("id", TaskAttribute.ID, "");
            _content.SetAttributeStringValue("name", TaskAttribute.Name, "");
        }

        public TaskAttribute TaskAttribute
        {
            get { return (TaskAttribute)Object; }
        }
    }

    ///<summary>
    ///表达式参数解析器：a named value with the name of its value.<see cref="Parameter"/>
    ///</summary>
    public class ParameterParser : NamedValueParser
    {
        protected override object DoCreateObject()
        {
            return new Parameter();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            // valueName is read after all the named-value attributes.
            Parameter.ValueName = _content.GetAttributeStringValue("valueName", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // valueName comes last, after lang, value, type and name.
            _content.SetAttributeStringValue("valueName", Parameter.ValueName, "");
        }

        public Parameter Parameter
        {
            get { return (Parameter)Object; }
        }
    }

    /// <summary>
    /// The parameter parsers below differ only in the type they create.
    /// </summary>
    public class ExecutorParameterParser : ParameterParser
    {
        /// <summary>
        /// ExecutorParser accepts an ExecutorParameter as a parameter. The other two parameter
        /// types are refused there.
        /// </summary>
        protected override object DoCreateObject()
        {
            return new ExecutorParameter();
        }
    }

    /// <summary>
    /// Creates the type that ServiceParser collects into its Parameters list.
    /// </summary>
    public class ServiceParameterParser : ParameterParser
    {
        protected override object DoCreateObject()
        {
            return new ServiceParameter();
        }
    }

    /// <summary>
    /// Creates the type that SignalParser passes to Signal.AddParameter.
    /// </summary>
    public class SignalParameterParser : ParameterParser
    {
        protected override object DoCreateObject()
        {
            return new SignalParameter();
        }
    }
}
