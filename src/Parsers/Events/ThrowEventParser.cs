/*
 * Parses a throw event whose signal lives in a Signal object the event already owns. The child
 * signal parser is pointed at that object before parsing, so nothing has to be attached
 * afterwards.
 */
namespace VALRELIO.Workflow.Process.Parsers.Events
{
	using VALRELIO.Workflow.Process.Common;
	using VALRELIO.Workflow.Process.Events;
	using VALRELIO.Workflow.Process.Parsers.Common;

	///<summary>
	///投掷事件节点解析器
	///</summary>
	public class ThrowEventParser : EventUnitParser
	{
		protected override object DoCreateObject()
		{
			return new ThrowEvent();
		}

		protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
		{
			if (parser is SignalParser)
			{
			    // The signal parser fills the event's own Signal in place instead of a fresh
			    // object.
			    parser.Object = ThrowEvent.Signal;
			    return;
			}
			
			base.DoBeforeParseChildNode(node, parser);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			// A disabled signal is left out of the output entirely.
			if (ThrowEvent.Signal.Enabled)
			{
			    DoSerializeObject(ThrowEvent.Signal, "");
			} 
		}

		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			object o = parser.Object;
            // The parsed Signal is already the event's own, so it is only kept from reaching the
            // base handler.
            if(o is Signal)
            {
                return;
            }
			
            base.DoAfterParseChildNode(node, parser);
		}
		
		public ThrowEvent ThrowEvent
		{
			get
			{
				return (ThrowEvent)Object;
			}
		}
	}
}
