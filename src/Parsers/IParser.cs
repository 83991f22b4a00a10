/*
 * Contract for a parser bound to a Process, an object and a factory, moving data between an
 * IXMLNode tree and that object.
 */
namespace VALRELIO.Workflow.Process.Parsers
{
    public interface IParser
    {
        Process Process { get; set; }
        object Object { get; set; }
        IParserFactory Factory { get; set; }
        void Clear();
        void XMLToObject(IXMLNode rootNode);
        void Init();
        void ObjectToXML(IXMLNode rootNode);
    }
}
