/*
 * Common base for gateway parsers; it adds nothing to UnitParser.
 */
namespace VALRELIO.Workflow.Process.Parsers.Gatewaies
{
	using VALRELIO.Workflow.Process.Gatewaies;
	
	public abstract class GatewayParser : UnitParser
	{
		
	}
}
