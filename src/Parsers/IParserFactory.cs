/*
 * Contract that builds parsers from an element name or an object, and gives the element name for
 * an object.
 */
namespace VALRELIO.Workflow.Process.Parsers
{
    public interface IParserFactory
    {
        IParser CreateParser(string elementName);
        IParser CreateParser(object obj);
        string GetElementName(object obj);
    }
}
