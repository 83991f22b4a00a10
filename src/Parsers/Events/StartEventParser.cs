namespace VALRELIO.Workflow.Process.Parsers.Events
{
	using VALRELIO.Workflow.Process.Events;
	
	///<summary>
	///<para>
	///	开始事件节点解析器。
	///</para>
	///<para>
	///	<seealso cref="StartEvent"/>
	///</para>
	///</summary>
	public class StartEventParser : CatchEventParser
	{
		/// <summary>
		/// Signal reading and writing come from CatchEventParser; only the created type differs.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new StartEvent();
		}
	}
}
