/*
 * Supplies a new ParallelGateway and otherwise relies entirely on the unit parsing inherited
 * through GatewayParser.
 */
namespace VALRELIO.Workflow.Process.Parsers.Gatewaies
{
	using VALRELIO.Workflow.Process.Gatewaies;
	
	public class ParallelGatewayParser : GatewayParser
	{
		protected override object DoCreateObject()
		{
			return new ParallelGateway();
		}
		
		public ParallelGateway ParallelGateway
		{
			get
			{
				return (ParallelGateway)_object;
			}
		}
	}
}
