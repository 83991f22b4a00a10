namespace VALRELIO.Workflow.Process.Parsers.Common
{
	using VALRELIO.Workflow.Process.Common;
	
	/// <summary>
	///presented the parser of the <see cref="Vote"/>.
	///<para>
	///<xml version="?.?" encoding="?">
	///	<vote count="0" view="false">
	///      <item type="cancel" no="1">
	///          <description>
	///              <expression kind="text" source="true">
	///                  <context class="StringContext" value="认可方案" />
	///              </expression>
	///              <expression kind="text" source="true">
	///                  <context class="StringContext" value="Agree scheme" />
	///              </expression>
	///          </description>
	///      </item>
	///      <item type="cancel" no="2">
	///          <description>
	///              <expression kind="text" source="true">
	///                  <context class="StringContext" value="不认可方案" />
	///              </expression>
	///              <expression kind="text" source="true">
	///                  <context class="StringContext" value="Disagree scheme" />
	///              </expression>
	///          </description>
	///      </item>
	///      <description>
	///          <expression kind="text" source="true">
	///              <context class="StringContext" value="工作流管理系统的测试人员和管理人员过来投票吧，最终的结果将决定该工作流的指向。" />
	///          </expression>
	///          <expression kind="text" source="true">
	///              <context class="StringContext" value="We invite all testers and managers to vote, the final result will determine the direction of the workflow." />
	///          </expression>
	///      </description>
	///      <topics>
	///          <expression kind="text" source="true">
	///              <context class="StringContext" value="工作流管理系统的第三次投票" />
	///          </expression>
	///          <expression kind="text" source="true">
	///              <context class="StringContext" value="The third vote of Workflow management System" />
	///          </expression>
	///      </topics>
	/// </vote>
	///</xml>
	///</para>
	/// </summary>
	public class VoteParser : ParserImpl
	{
		/// <summary>
		/// Each parse starts from a new Vote; the typed Vote property below casts Object back to
		/// it.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new Vote();
		}

		/// <summary>
		/// Missing attributes fall back to 0 and false, so an absent count reads as zero votes and
		/// view as off.
		/// </summary>
		protected override void DoParseAttribute()
		{
			Vote.Count = _content.GetAttributeIntValue("count", 0);
			Vote.ViewData = _content.GetAttributeBoolValue("view", false);
		}

		/// <summary>
		/// Base attributes are written first; count and view are left out when they equal the
		/// defaults used on reading, so the round trip gives the same values.
		/// </summary>
		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeIntValue("count", Vote.Count, 0);
			_content.SetAttributeBoolValue("view", Vote.ViewData, false);
			this.DoSerializeList<VoteItem>(Vote.Items, "", true);
			// Topics and description are wrapped in elements of these names; DoAfterParseChildNode
			// sorts expressions back by the same names, so renaming either side breaks reloading.
			this.DoSerializeDinctionary<Expression>(Vote.Topics.Values, "topics", true);
			this.DoSerializeDinctionary<Expression>(Vote.Description.Values, "description", true);
		}
		
		/// <summary>
		/// Items are attached whatever their wrapper. Expressions are sorted by the name of the
		/// node they came from: those under "condition" are accepted and dropped, and any other
		/// name throws.
		/// </summary>
		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			object o = parser.Object;
			if(o is VoteItem)
			{
				Vote.AddVoteItem((VoteItem)o);
				return;
			}
			if(o is Expression)
			{
			   if(node.GetName().Equals("topics"))
			    {
			        Vote.Topics.AddObject((Expression)o);
					return;
			    }
				if (node.GetName().Equals("description"))
				{
				    Vote.Description.AddObject((Expression)o);
				    return;
				}
			
				if (node.GetName().Equals("condition"))
				{
				    return;
				}
				
				throw new VALRELIOProcessException("000008$UNKNOW_VOTE_TAG", new object[] { o.GetType().ToString() });
			}
			base.DoAfterParseChildNode(node, parser);
		}
	
		/// <summary>
		/// Empties topics, description and items so a reused parser does not append to what an
		/// earlier parse left behind.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			
			Vote.Topics.Values.Clear();
			Vote.Description.Values.Clear();
			Vote.Items.Clear();
		}
		public Vote Vote
		{
			get
			{
				return (Vote)Object;
			}
		}
   }
}
