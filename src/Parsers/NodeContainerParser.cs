/*
 * Parses a container of process nodes. Every child whose object is a Node is linked back to the
 * container and added to it. Serialization writes the container's own units and then its own
 * transitions. IncludeNodes is true by default; setting it to false turns off both the node output
 * and the node clearing. RangeParser reuses all of this with a ProcessRange.
 */
namespace VALRELIO.Workflow.Process.Parsers
{
	public class NodeContainerParser : NodeParser, INodeContainerParser
	{
		private bool _includeNodes = true;
		
		protected override object DoCreateObject()
		{
			return new NodeContainer();
		}
		
		protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
		{
			base.DoBeforeParseChildNode(node, parser);
		}

		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			if(parser.Object is Node)
			{
				Node o = (Node)parser.Object;
				// A start event becomes the StartEvent of a process or range.
				if (o is VALRELIO.Workflow.Process.Events.StartEvent && NodeContainer is ProcessNodeContainer)
				{
				    ((ProcessNodeContainer)NodeContainer).StartEvent = (VALRELIO.Workflow.Process.Events.StartEvent)o;
				}
				// Container is set before AddNode, so the node already knows its owner when it is
				// added.
				o.Container = NodeContainer;
				NodeContainer.AddNode(o);
				return;
			}
			
			base.DoAfterParseChildNode(node, parser);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			if(_includeNodes)
			{
			    DoSerializeList<Unit>(NodeContainer.GetSelfUnits(), "", false);
			    DoSerializeList<Transition>(NodeContainer.GetSelfTransitions(), "", false);
			}
		}

		public override void Clear()
		{
			base.Clear();
			
			if(IncludeNodes)
			{
			    NodeContainer.Nodes.Clear();
			} 
		}

		public NodeContainer NodeContainer
		{
			get
			{
				return (NodeContainer)Object;
			}
		}
	
		public bool IncludeNodes
		{
			get
			{
				return _includeNodes;
			}
			set
			{
				_includeNodes = value;
			}
		}
	}
	
	public class RangeParser : NodeContainerParser
	{
		protected override object DoCreateObject()
		{
			return new ProcessRange();
		}

	}
}
