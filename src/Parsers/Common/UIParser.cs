/*
 * Reads and writes a UI's two name/value pairs, URL and Template, as four attributes that each
 * default to an empty string.
 */
namespace VALRELIO.Workflow.Process.Parsers.Common
{
	using System;
	using VALRELIO.Workflow.Process.Common;
	
	/// <summary>
	/// 表示UI配置解析器。<see cref="UI"/>
	/// </summary>
	public class UIParser : ParserImpl
	{
		protected override object DoCreateObject()
		{
			return new UI();
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("url", UI.URL.Name, "");
			_content.SetAttributeStringValue("url-name", UI.URL.Value, "");
			_content.SetAttributeStringValue("template", UI.Template.Name, "");
			_content.SetAttributeStringValue("template-name", UI.Template.Value, "");
		}

		protected override void DoParseAttribute()
		{
			// Each "-name" attribute carries the pair's Value, not its Name. DoSerialize uses the
			// same mapping, so a round trip keeps both halves in place.
			UI.URL.Name = _content.GetAttributeStringValue("url", "");
			UI.URL.Value = _content.GetAttributeStringValue("url-name", "");
			UI.Template.Name = _content.GetAttributeStringValue("template", "");
			UI.Template.Value = _content.GetAttributeStringValue("template-name", "");
		}

		public UI UI
		{
			get
			{
				return (UI)Object;
			}
		}
	}
}
