/*
 * Base for parsers that map one model object to and from one XML element. XMLToObject stores the
 * element, creates the object only if none was set, reads attributes, then parses each child
 * element with a parser the factory picks by element name; ObjectToXML runs the same
 * create-if-needed, write, finish sequence. Each child passes through DoBeforeParseChildNode, its
 * own XMLToObject and DoAfterParseChildNode, so a parent can hand in an existing object before the
 * child reads and attach the result after.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Parsers;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Parsers
{
    public abstract class ParserImpl : IParser
    {
        private IParserFactory _factory;

        /// <summary>
        /// Either set through Object before parsing or created on first use by DoCreateObject.
        /// </summary>
        protected object _object;

        /// <summary>
        /// The element currently read or written; replaced at the start of each XMLToObject or
        /// ObjectToXML.
        /// </summary>
        protected IXMLNode _content;

        protected Process _process;

        #region Methods(4) 

        // Protected Methods (4) 

        protected abstract object DoCreateObject();

        protected abstract void DoParseAttribute();

        protected virtual void DoBeforeParse()
        {
            // A preset object is kept, which is how parent parsers make a child fill an existing
            // sub-object.
            if (_object == null)
            {
                _object = DoCreateObject();
            }
        }

        protected virtual void DoAfterParse()
        {
        }

        #endregion Methods 

        #region IParser Members

        /// <summary>
	    /// Gets work process model.
	    /// </summary>
        public Process Process
        {
            get { return _process; }
            set { _process = value; }
         
        }

        /// <summary>
        /// The Object setter routes through this method, so an override sees every object a parent
        /// hands in.
        /// </summary>
        protected virtual void DoSetObject(object value)
        {
            _object = value;
        }

        public object Object
        {
            get { return _object; }
            set
            {
                DoSetObject(value);
            }
        }

        #endregion

        public IParserFactory Factory
        {
            get
            {
                return _factory;
            }
            set {
                _factory = value;
            }
        }

        
        virtual protected void DoBeforeParseChildNode(IXMLNode node, IParser parser) { }

        virtual protected void DoParseChildNode(IXMLNode node, IParser parser)
        {
            // The before hook must run before the child reads so a preset object is used, and the
            // after hook sees the child's finished object.
            DoBeforeParseChildNode(node, parser);
            parser.XMLToObject(node);
            DoAfterParseChildNode(node, parser);
        }


        /// <summary>
        /// With no names every child is parsed; otherwise children whose element name is not listed
        /// are skipped. XMLToObject passes none, so params gives an empty array.
        /// </summary>
        virtual protected void DoParseChildren(params string[] names)
        {
            List<IXMLNode> nodes = _content.GetChildren();
            IList<string> nameList = names;
            for (int i = 0; i < nodes.Count; i++)
            {
                IXMLNode node = nodes[i];
                if (nameList.Count == 0)
                {
                    IParser parser = _factory.CreateParser(node.GetName());
                    DoParseChildNode(node, parser);
                }
                else
                {
                    if (nameList.Contains(node.GetName()))
                    {
                        IParser parser = _factory.CreateParser(node.GetName());
                        DoParseChildNode(node, parser);
                    }
                }
            }
        }

        virtual protected void DoAfterParseChildNode(IXMLNode node, IParser parser) { }

        public virtual void XMLToObject(IXMLNode rootNode)
        {
            _content = rootNode;

            DoBeforeParse();
            DoParseAttribute();
            DoParseChildren();
            DoAfterParse();
        }

        public virtual void Init()
        {
        }


        protected virtual void DoBeforeSerialize()
        {
            if (_object == null)
            {
                _object = DoCreateObject();
            }
        }

        protected virtual void DoSerialize() { }

        /// <summary>
        /// An empty name makes the factory choose the element name from the object; the object is
        /// written into a new element that is then appended to _content.
        /// </summary>
        protected void DoSerializeObject(object obj, string name = "")
        {
            string elementName = name;
            if (elementName == "")
            {
                elementName = Factory.GetElementName(obj);
            }
            IXMLNode objNode = _content.CreateNode(elementName);
            IParser objParser = Factory.CreateParser(obj);
            objParser.Object = obj;
            objParser.ObjectToXML(objNode);
            _content.AddChild(objNode);
        }

        /// <summary>
        /// Writes the object's content straight into the current element instead of a new child, so
        /// its attributes and children merge into _content.
        /// </summary>
        protected void DoSerializeObject2(object obj,string name="")
        {
            string elementName = name;
            if (elementName == "")
            {
                elementName = Factory.GetElementName(obj);
            }

            IParser objParser = Factory.CreateParser(obj);
            objParser.Object = obj;
            objParser.ObjectToXML(_content);

        }

        protected void DoSerializeDinctionary<T>(Dictionary<string,T> objs,string name="",bool sameName=true)
        {
            string elementName = name;
            T obj;
            // With an empty name and sameName true, the name found for the first item is reused
            // for the rest: items of types A then B are both written under A's element name. With
            // sameName false, each item gets its own name from the factory.
            foreach(KeyValuePair<string,T> pair in objs)
            { 
                obj =pair.Value;
                if (elementName == "")
                {
                    if (sameName)
                    {
                        elementName = Factory.GetElementName(obj);
                    }
                }

                DoSerializeObject(obj, elementName);
           }
        }



        protected void DoSerializeList<T>(List<T> objs, string name = "",bool sameName=true)
        {
            string elementName = name;
            T obj;
            // Same naming rule as DoSerializeDinctionary: the first item's element name is reused
            // when name is empty and sameName is true.
            for (int i = 0; i < objs.Count; i++)
            {
                obj =objs[i];
                if (elementName == "")
                {
                    if (sameName)
                    {
                        elementName = Factory.GetElementName(obj);
                    }
                }

                DoSerializeObject(obj, elementName);
            }
        }

        protected void DoSerializeList2<T>(List<T> objs)
        {
            T obj;
            for (int i = 0; i < objs.Count; i++)
            {
                obj = objs[i];
                // Looks up the element name for every item, so mixed types each get their own
                // element.
                string elementName = Factory.GetElementName(obj);
                DoSerializeObject(obj, elementName);
            }
         }

        protected virtual void DoAfterSerialize() { }


        public virtual void ObjectToXML(IXMLNode rootNode)
        {
            _content = rootNode;
            DoBeforeSerialize();
            DoSerialize();
            DoAfterSerialize();
        }

        public virtual void Clear()
        {
        }
    }
}
