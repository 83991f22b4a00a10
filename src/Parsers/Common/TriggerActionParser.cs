/*
 * Only supplies a new TriggerAction as the parsed object; BaseTriggerParser handles every
 * attribute and child.
 */
namespace VALRELIO.Workflow.Process.Parsers.Common
{
	using VALRELIO.Workflow.Process.Common;
	
	/// <summary>
	/// 表示触发器操作的解析器。
	/// </summary>
	public class TriggerActionParser : BaseTriggerParser
	{
		#region IParser 成员

		protected override object DoCreateObject()
		{
			return new TriggerAction();
		}

		#endregion
	}
}
