namespace VALRELIO.Workflow.Process.Parsers.Events
{
	using VALRELIO.Workflow.Common;
	
	/// <summary>
	/// 表示Event节点的解析器虚类。
	/// </summary>
	public abstract class EventUnitParser : UnitParser
	{

	}
}
