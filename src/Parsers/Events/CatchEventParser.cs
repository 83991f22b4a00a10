/*
 * Extends the event-unit parsing with one "signal" string attribute, read and written after the
 * base unit attributes. StartEventParser reuses all of this and only swaps in a StartEvent.
 */
namespace VALRELIO.Workflow.Process.Parsers.Events
{
	using VALRELIO.Workflow.Process.Events;
	
	///<summary>
	///捕获事件节点解析器。<see cref="CatchEvent"/>
	///</summary>
	public class CatchEventParser : EventUnitParser
	{

		protected override object DoCreateObject()
		{
			return new CatchEvent();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			CatchEvent.Signal = _content.GetAttributeStringValue("signal", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("signal", CatchEvent.Signal, "");
		}
		
		public CatchEvent CatchEvent
		{
			get
			{
				return (CatchEvent)Object;
			}
		}
	}
}
