/*
 * Only supplies a new ExclusiveGateway; this parser reads and writes nothing beyond what
 * UnitParser handles.
 */
namespace VALRELIO.Workflow.Process.Parsers.Gatewaies
{
	using VALRELIO.Workflow.Process.Gatewaies;
	
	///<summary>
	///<para>
	///	排他关卡节点（<see cref="ExclusiveGateway"/>）的解析器
	///</para>
	///</summary>
	public class ExclusiveGatewayParser : GatewayParser
	{
		protected override object DoCreateObject()
		{
			return new ExclusiveGateway();
		}
		
		public ExclusiveGateway ExclusiveGateway
		{
			get
			{
				return (ExclusiveGateway)_object;
			}
		}
	}
}
