/*
 * Sorts a complex gateway's rule children into two lists by type: ForkRule objects go to the fork
 * rules and JoinRule objects to the join rules. They are written back fork rules first, then join
 * rules. Clear empties both lists after the base reset.
 */
namespace VALRELIO.Workflow.Process.Parsers.Gatewaies
{
	using VALRELIO.Workflow.Process.Gatewaies;
	using VALRELIO.Workflow.Process.Rules;
	
	///<summary>
	///<para>
	///	复合关卡（<see cref="ComplexGateway"/>）节点解析器，它解析器
	///	<see cref="ForkRule"/>和<see cref="JoinRule"/>规则节点。
	///</para>
	///</summary>
	public class ComplexGatewayParser : GatewayParser
	{
		protected override object DoCreateObject()
		{
			return new ComplexGateway();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			this.DoSerializeList<Rule>(ComplexGateway.ForkRules, "", true);
			this.DoSerializeList<Rule>(ComplexGateway.JoinRules, "", true);
		}
		
		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			object o = parser.Object;
			// The type test means a rule that is neither a ForkRule nor a JoinRule is passed on to
			// the base handling.
			if(o is ForkRule)
			{
				ComplexGateway.AddForkRule((ForkRule)o);
				return;
			}
			else if(o is JoinRule)
			{
				ComplexGateway.AddJoinRule((JoinRule)o);
				return;
			}
			base.DoAfterParseChildNode(node, parser);
		}
		
		public override void Clear()
		{
			base.Clear();
			ComplexGateway.ForkRules.Clear();
			ComplexGateway.JoinRules.Clear();
		}
		
		public ComplexGateway ComplexGateway
		{
			get
			{
				return (ComplexGateway)_object;
			}
		}
	}	
}
