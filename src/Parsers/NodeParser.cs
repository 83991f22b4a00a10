/*
 * Reads and writes the parts shared by every node element: the id, activitycode and description
 * attributes and the child objects that belong to a node. Parsed children are attached to the
 * matching Node collection by their type, and serialization writes names, attributes, properties,
 * listeners, entities, subscribers and triggers in that order.
 */
using System;
using VALRELIO.Workflow.Process.Parsers;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Parsers.Common;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Parsers
{
    public abstract class NodeParser : ParserImpl
    {
        public Node Node
        {
            get {
                // Throws InvalidCastException when the parser's object is not a Node.
                return (Node)_object;
            }
        }

        protected override void DoParseAttribute()
        {
            // Each read passes "" as its default, so a missing attribute gives an empty string
            // rather than an earlier value.
            Node.Code = _content.GetAttributeStringValue("id", "");
            Node.ActivityCode = _content.GetAttributeStringValue("activitycode", "");
            Node.Description = _content.GetAttributeStringValue("description", "");
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // The first matching type wins and returns; the order only matters for an object that
            // matches more than one type.
            Object childObj = parser.Object;

            if (childObj is Trigger)
            { 
                Node.AddTrigger((Trigger)childObj);
                return;
            }
            if (childObj is Subscriber)
            {
                Node.AddSubscriber((Subscriber)childObj);
                return;
            }
            if (childObj is Listener)
            {
                Node.AddListener((Listener)childObj);
                return;
            }
            // Attribute is fully qualified because System, also imported, declares an Attribute
            // class.
            if (childObj is VALRELIO.Workflow.Process.Common.Attribute)
            {
                Node.AddAttribute((VALRELIO.Workflow.Process.Common.Attribute)childObj);
                return;
            }
            if (childObj is VALRELIO.Workflow.Process.Common.Property)
            {
                Node.AddProperty((VALRELIO.Workflow.Process.Common.Property)childObj);
                return;
            }
            if (childObj is Entity)
            {
                Node.AddEntity((Entity)childObj);
                return;
            }
            if (childObj is VALRELIO.Workflow.Process.Common.Name)
            {
                Node.AddName((VALRELIO.Workflow.Process.Common.Name)childObj);
                return;
            }
            // Unmatched objects go to ParserImpl's hook, which does nothing, so they are not
            // attached to the node.
            base.DoAfterParseChildNode(node, parser);
        }


        protected override void DoSerialize()
        {
            _content.SetAttributeStringValue("id", Node.Code, "");
            _content.SetAttributeStringValue("activitycode", Node.ActivityCode, "");
            _content.SetAttributeStringValue("description", Node.Description, "");
            // Names are written as "name" elements; the other collections take their element name
            // from the factory using each list's first item.
            DoSerializeDinctionary<VALRELIO.Workflow.Process.Common.Name>(Node.Names.Values, "name",true);
            DoSerializeList<VALRELIO.Workflow.Process.Common.Attribute>(Node.Attributes, "", true);
            DoSerializeList<VALRELIO.Workflow.Process.Common.Property>(Node.Properties, "", true);

            // Listeners that Init adds are not part of the model.
            DoSerializeList<Listener>(Node.Listeners.FindAll(l => !l.Internal), "", true);

            DoSerializeList<Entity>(Node.Entities, "", true);

            DoSerializeList<Subscriber>(Node.Subscribers, "", true);

            DoSerializeList<Trigger>(Node.Triggers, "", true);
            
        }

        /// <summary>
        /// Clears every collection, including the listeners that DoSerialize leaves out.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Node.Entities.Clear();
            Node.Names.Clear();
            Node.Properties.Clear();
            Node.Attributes.Clear();
            Node.Listeners.Clear();
            Node.Subscribers.Clear();
            Node.Triggers.Clear();
        }
    }
}
