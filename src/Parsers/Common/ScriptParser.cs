/*
 * Maps a Script to and from its XML element. The "script" attribute holds the script text.
 * Property children are collected into the script's property list, and other children fall through
 * to the base handling. Serialization writes the base content first, then the text, then the
 * properties as "propertyRef" entries.
 */
namespace VALRELIO.Workflow.Process.Parsers.Common
{
	using VALRELIO.Workflow.Process.Common;
	using VALRELIO.Workflow.Process.Rules;
	
	///<summary>	
	///presented the parser of <see cref="Script"/>.
	///<para>
	///	<script script="" >
	///		<propertyRef refer="sqlOp"/>
	///	</script>
	///</para>
	///</summary>
	public class ScriptParser : ParserImpl
	{
		protected override object DoCreateObject()
		{
			return new Script();
		}

		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			if (parser.Object is Property)
			{
			    Script.Properties.Add((Property)parser.Object);
			    return;
			}

			base.DoAfterParseChildNode(node, parser);
		}

		protected override void DoParseAttribute()
		{
			Script.ScriptString = _content.GetAttributeStringValue("script", "");
		}
		
		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("script", Script.ScriptString, "");
			this.DoSerializeList<Property>(Script.Properties, "propertyRef", false);
		}
		
		public Script Script
		{
			get
			{
				return (Script)Object;
			}
		}
	}
}
