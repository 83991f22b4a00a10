/*
 * Abstraction over an XML element that reads its name, its children and typed attribute values
 * with fallbacks, creates and appends child nodes, and writes typed attributes, each setter also
 * taking a default value.
 */
using System.Collections.Generic;


namespace VALRELIO.Workflow.Process.Parsers
{
    public interface IXMLNode
    {
        string GetName();
        string GetAttributeStringValue(string id, string defalutValue = "");
        int GetAttributeIntValue(string id, int defaultValue = 0);
        bool GetAttributeBoolValue(string id, bool defualtValue = false);
        List<IXMLNode> GetChildren();
        IXMLNode CreateNode(string name);
        void AddChild(IXMLNode node);
        void SetAttributeStringValue(string id, string value, string defaultValue = "");
        void SetAttributeBoolValue(string id, bool value, bool defaultValue = false);
        void SetAttributeIntValue(string id, int value, int defaultValue = 0);
    }
}
