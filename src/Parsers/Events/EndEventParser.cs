/*
 * Builds on ThrowEventParser, so an end event keeps the throw event's signal handling. It adds a
 * "terminate" flag stored in TerminatProcess, which is false when the attribute is missing.
 */
namespace VALRELIO.Workflow.Process.Parsers.Events
{
	using VALRELIO.Workflow.Process.Events;
	
	///<summary>
	///结束事件的解析器。<see cref="EndEvent"/>
	///</summary>
	public class EndEventParser : ThrowEventParser
	{
		protected override object DoCreateObject()
		{
			return new EndEvent();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			EndEvent.TerminatProcess = _content.GetAttributeBoolValue("terminate", false);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeBoolValue("terminate", EndEvent.TerminatProcess, false);
		}
		
		public EndEvent EndEvent
		{
			get
			{
				return (EndEvent)Object;
			}
		}
	}
}
