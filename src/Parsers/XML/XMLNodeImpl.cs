/*
 * Converts between XML documents and Process objects and adapts XmlElement to the IXMLNode
 * interface the parsers use. Both directions find the process element directly under the document
 * element, wrap it, and run a ProcessParser whose Process and Object are both the given process.
 * Reading therefore fills the existing object, and writing adds to the existing element. Attribute
 * getters fall back to a default when an attribute is missing, and setters skip values equal to
 * their default.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VALRELIO.Workflow.Process.Parsers.XML
{
    public static class Utils
    {
        /// <summary>
        /// xml转换为对象
        /// </summary>
        public static void XMLToProcess(XmlDocument docment, Process process)
        {
            // The XPath name has no prefix, so it matches only a process element in no namespace;
            // InitXml's skeleton satisfies that because its root declares only a prefixed
            // namespace.
            XmlElement xmlProcess = (XmlElement)docment.DocumentElement.SelectSingleNode("process");
            IXMLNode node = new XMLNodeImpl(xmlProcess);

            IParser parser = new ProcessParser();
            parser.Process = process;
            parser.Object = process;

            parser.XMLToObject(node);
        }

        public static void XMLToProcess(string content, Process process)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(content);

            XMLToProcess(document, process);
        }

        public static XmlDocument InitXml()
        {
            XmlDocument doc = new XmlDocument();
            // Produces the skeleton that ProcessToXML expects: a definitions root holding an empty
            // process element.
            doc.LoadXml("<definitions id=\"definition\" xmlns:bpmndi=\"http://www.omg.org/spec/BPMN/20100524/DI\"><process></process></definitions>");

            return doc;
        }

        /// <summary>
        /// 对象转换为XML
        /// </summary>
        public static void ProcessToXML(XmlDocument docment, Process process)
        {
            XmlElement xmlProcess = (XmlElement)docment.DocumentElement.SelectSingleNode("process");
            IXMLNode node = new XMLNodeImpl(xmlProcess);

            IParser parser = new ProcessParser();
            parser.Process = process;
            parser.Object = process;

            parser.ObjectToXML(node);
        }

        /// <summary>
        /// Writes into a document loaded from the given text and returns that document's XML.
        /// </summary>
        public static string ProcessToXML(string content, Process process)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(content);

            ProcessToXML(document, process);
            return document.OuterXml;
        }
    }

    public class XMLNodeImpl : IXMLNode
    {
        XmlElement _element;

        public XMLNodeImpl(XmlElement element)
        {
            _element = element;
        }

        public string GetName()
        {
            return _element.Name;
        }

        #region  属性
        public string GetAttributeStringValue(string id, string defalutValue="")
        {
            if (_element.Attributes[id] != null)
                return _element.Attributes[id].Value;
            else return defalutValue;
        }

        /// <summary>
        /// Presence is checked before parsing, so a missing attribute yields the default while a
        /// present but non-numeric one makes int.Parse throw a FormatException.
        /// </summary>
        public int GetAttributeIntValue(string id, int defaultValue=0)
        {
            if (_element.Attributes[id] != null)
                return int.Parse(GetAttributeStringValue(id,""));
            else return defaultValue;
        }

        /// <summary>
        /// bool.Parse accepts true or false in any letter case, including the lowercase text
        /// written by SetAttributeBoolValue, and throws on anything else such as 1 or yes.
        /// </summary>
        public bool GetAttributeBoolValue(string id, bool defaultValue=false)
        {
            if (_element.Attributes[id] != null)
                return bool.Parse(GetAttributeStringValue(id,""));
            else return defaultValue;
        }
        #endregion

        #region 子元素
        /// <summary>
        /// Only element children are returned; text, whitespace and comment nodes are skipped, and
        /// each child gets a new wrapper.
        /// </summary>
        public List<IXMLNode> GetChildren()
        {

            List<IXMLNode> nodes = new List<IXMLNode>();

            //元素里面，还有一种子节点是元素节点，注意与
            //属性节点区分开来。

            for (int i = 0; i < _element.ChildNodes.Count; i++)
            {
                if (_element.ChildNodes[i] is XmlElement)
                {
                    XmlElement childElement = (XmlElement)_element.ChildNodes[i];
                    IXMLNode childNode = new XMLNodeImpl(childElement);

                    nodes.Add(childNode);
                }
            }

            return nodes;
        }
        #endregion

        #region 创建和添加节点
        /// <summary>
        /// The new element belongs to the same document but is not attached anywhere until it is
        /// passed to AddChild.
        /// </summary>
        public IXMLNode CreateNode(string name)
        {
            XmlElement element = _element.OwnerDocument.CreateElement(name);

            IXMLNode node = new XMLNodeImpl(element);

            return node;
        }

        public void AddChild(IXMLNode node)
        {
            // Only wrappers of this class can be added; any other IXMLNode makes the cast throw.
            XMLNodeImpl impl = (XMLNodeImpl)node;

            _element.AppendChild(impl._element);
        }
        #endregion

        #region 设置属性值
        /// <summary>
        /// Null, empty or default values are not written, and in that case an attribute already
        /// present on the element is left as it is.
        /// </summary>
        public void SetAttributeStringValue(string id, string value, string defaultValue="")
        {
            if (String.IsNullOrEmpty(value)) return;
            if (value.Equals(defaultValue)) return;

            _element.SetAttribute(id, value);
        }

        public void SetAttributeBoolValue(string id, bool value, bool defaultValue=false)
        {
            if (value.Equals(defaultValue)) return;

            // Written as lowercase true or false, which GetAttributeBoolValue parses back.
            _element.SetAttribute(id, value ? "true" : "false");
        }

        public void SetAttributeIntValue(string id, int value, int defaultValue=0)
        {
            if (value.Equals(defaultValue)) return;

            _element.SetAttribute(id, value.ToString());
        }
        #endregion
    }
}
