/*
 * Maps an Entity element: the "ref" and "alias" attributes, plus listener children that are added
 * through AddListener. Any other child goes to the base handling. Serialization writes both
 * attributes and then the listeners.
 */
namespace VALRELIO.Workflow.Process.Parsers
{
	/// <summary>
	/// Entity节点解析器
	/// </summary>
	public class EntityParser : ParserImpl
	{
		protected override object DoCreateObject()
		{
			return new Entity();
		}

		protected override void DoParseAttribute()
		{
		    Entity.Ref = _content.GetAttributeStringValue("ref", "");
		    Entity.Alias = _content.GetAttributeStringValue("alias", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			_content.SetAttributeStringValue("ref", Entity.Ref, "");
			_content.SetAttributeStringValue("alias", Entity.Alias, "");
			this.DoSerializeList<EntityListener>(Entity.Listeners, "", true);
		}

		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			object o = parser.Object;
            if(o is EntityListener)
            {
                Entity.AddListener((EntityListener)o);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
		}
		
		/// <summary>
		/// Also empties Listeners, the list that child parsing adds to, so a reused entity starts
		/// with no listeners.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			Entity.Listeners.Clear();
		}
		
		public Entity Entity
		{
			get
			{
				return (Entity)Object;
			}
		}
	}
}
