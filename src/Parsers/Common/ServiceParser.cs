/*
 * Reads a service call's serviceMame and methodName attributes and collects property and
 * service-parameter children into two lists by runtime type. It writes them back as the two
 * attributes, then the properties, then the parameters.
 */
namespace VALRELIO.Workflow.Process.Parsers.Common
{
    using VALRELIO.Workflow.Process.Common;

    ///<summary>
    ///流程服务解析器：the service and method names, and the properties and service parameters
    ///as child elements.<see cref="Service"/>
    ///</summary>
    public class ServiceParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new Service();
        }

        protected override void DoParseAttribute()
        {
            // The attribute is spelled "serviceMame" in both the read and the write, so files must
            // use that spelling.
            Service.ServiceMame = _content.GetAttributeStringValue("serviceMame", "");
            Service.MethodName = _content.GetAttributeStringValue("methodName", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("serviceMame", Service.ServiceMame, "");
            _content.SetAttributeStringValue("methodName", Service.MethodName, "");
            this.DoSerializeList<Property>(Service.Properties, "", true);
            this.DoSerializeList<ServiceParameter>(Service.Parameters, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // The parameter test comes first, so an object matching both types goes to Parameters.
            // Other types go to the base hook.
            if (parser.Object is ServiceParameter)
            {
                Service.Parameters.Add((ServiceParameter)parser.Object);
                return;
            }
            if (parser.Object is Property)
            {
                Service.Properties.Add((Property)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public override void Clear()
        {
            // Both lists are emptied after the base clear.
            base.Clear();
            Service.Properties.Clear();
            Service.Parameters.Clear();
        }

        public Service Service
        {
            get { return (Service)Object; }
        }
    }
}
