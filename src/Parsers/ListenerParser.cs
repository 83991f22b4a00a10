/*
 * Maps a Listener element: the "action" and "when" attributes, a "condition" child parsed straight
 * into the listener's own Condition, and handler children added through AddHandler. On output the
 * condition is written only when it is enabled, followed by the handlers.
 */
namespace VALRELIO.Workflow.Process.Parsers
{
	using VALRELIO.Workflow.Common;
	using VALRELIO.Workflow.Common.Actions;
	using VALRELIO.Workflow.Process.Handlers;
	using Handler = VALRELIO.Workflow.Process.Handlers.Handler;
	using Listener = VALRELIO.Workflow.Process.Listener;
	
	public class ListenerParser : ParserImpl
	{
		protected override object DoCreateObject()
		{
			return new Listener();
		}
		
		protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
		{
			if (node.GetName().Equals("condition"))
			{
			    // Points the child parser at the existing Condition, so the parsed condition needs
			    // no attaching afterwards.
			    parser.Object = Listener.Condition;
			    return;
			}
			base.DoBeforeParseChildNode(node, parser);
		}

		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			object o = parser.Object;
			if(o is Handler)
			{
				// Converts the parsed Handler to IHandler, the element type that Handlers is
				// serialized with.
				Listener.AddHandler((IHandler)(Handler)o);
				return;
			}

			base.DoAfterParseChildNode(node, parser);
		}

		protected override void DoParseAttribute()
		{
			Listener.Action = _content.GetAttributeStringValue("action", "");
			Listener.When = _content.GetAttributeStringValue("when", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			_content.SetAttributeStringValue("action", Listener.Action, "");
			_content.SetAttributeStringValue("when", Listener.When, "");
			
			if(Listener.Condition.Enabled)
			{
			    DoSerializeObject(Listener.Condition, "condition");
			}
			
			this.DoSerializeList<IHandler>(Listener.Handlers, "", false);
		}
		
		public override void Clear()
		{
			base.Clear();
			
			// Resets the condition in place instead of replacing it, so the object that child
			// parsing targets stays the same.
			Listener.Condition.Clear();
			Listener.Handlers.Clear();
		}
		
		public Listener Listener
		{
			get
			{
				return (Listener)Object;
			}
		}
	}
}
