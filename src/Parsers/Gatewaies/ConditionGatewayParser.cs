/*
 * Handles a condition gateway. Its condition can come from a "condition" attribute or a
 * "condition" child, and both land in the gateway's own Condition object. Its true and false
 * branches are stored as unit references that Init resolves through the owning process.
 */
namespace VALRELIO.Workflow.Process.Parsers.Gatewaies
{
	using VALRELIO.Workflow.Common;
	using VALRELIO.Workflow.Process.Gatewaies;
    
	///<summary>
	///表示条件关卡节点（<see cref="ConditionGateway"/>）的解析器。
	///</summary>
	public class ConditionGatewayParser : GatewayParser
	{
        #region IParser 成员

		protected override object DoCreateObject()
		{
			return new ConditionGateway();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			// The current Condition.Value is the default, so a missing attribute leaves the value
			// as it was.
			ConditionGateway.Condition.Value = _content.GetAttributeStringValue("condition", ConditionGateway.Condition.Value);
		}

		protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
		{
			if (node.GetName().Equals("condition"))
			{
				parser.Object = ConditionGateway.Condition;
				return;
			}
			
			base.DoBeforeParseChildNode(node, parser);
		}
        
		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			// Each branch reference is written only when it is set; Init later passes these same
			// strings to TryGetUnitByID.
			if (ConditionGateway.TrueUnit != null)
			{
				_content.SetAttributeStringValue("trueRef", ConditionGateway.TrueUnit.Code, "");
			}
			if (ConditionGateway.FalseUnit != null)
			{
			  	_content.SetAttributeStringValue("falseRef", ConditionGateway.FalseUnit.Code, "");
			}
			
			DoSerializeObject(ConditionGateway.Condition, "condition");
		}

        #endregion

		public override void Clear()
		{
			base.Clear();
			ConditionGateway.Condition.Clear();
		}

		public override void Init()
		{
			base.Init();
			string trueRef = _content.GetAttributeStringValue("trueRef", "");
			string falseRef = _content.GetAttributeStringValue("falseRef", "");
			
			// Lookup goes through Process, so the referenced units must be registered there by the
			// time Init runs.
			ConditionGateway.TrueUnit = Process.TryGetUnitByID(trueRef, true);
			ConditionGateway.FalseUnit = Process.TryGetUnitByID(falseRef, true);
		}
		
		public ConditionGateway ConditionGateway
		{
			get
			{
				return (ConditionGateway)_object;
			}
		}
	}
}
