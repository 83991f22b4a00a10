/*
 * Parsers for handler elements, in three patterns. Rule handlers collect Rule children into the
 * handler's rule list and differ only in the handler type they create. Service, script and
 * trigger-action handlers instead own a nested object and hand it to a second parser that reads
 * and writes the very same XML element, so those objects' attributes sit on the handler's element
 * itself. TipsHandlerParser reuses the tips rule handling with a different handler type.
 */
namespace VALRELIO.Workflow.Process.Parsers.Handlers
{
	using VALRELIO.Workflow.Process.Handlers;
	using VALRELIO.Workflow.Process.Rules;
	
	///<summary>
	///处理器的解析器虚类。
	///</summary>
	public abstract class HandlerParser : ParserImpl
	{
		/// <summary>
		/// Empty and without a base call, so at this level a handler element contributes no
		/// attributes. The subclasses that override it only call back here.
		/// </summary>
		protected override void DoParseAttribute()
		{
		}
	}

	///<summary>
	///规则处理器的解析器虚虚类。<see cref="RuleHandlerParser"/>
	///</summary>
	public abstract class RuleHandlerParser : HandlerParser
	{
		/// <summary>
		/// Any child whose parsed object is a Rule is appended to the handler's Rules, whatever its
		/// element name; other children go to the base.
		/// </summary>
		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			if (parser.Object is Rule)
			{
			    ((RuleHandler)_object).Rules.Add((Rule)parser.Object);
		      	return;
			}
			
			base.DoAfterParseChildNode(node, parser);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			this.DoSerializeList<Rule>(RuleHandler.Rules, "", false);
		}
		
		public override void Clear()
		{
			base.Clear();
			// Rules is the list that child parsing appends to, so emptying it here lets a reused
			// parser start with no rules.
			RuleHandler.Rules.Clear();
		}
		
		public RuleHandler RuleHandler
		{
			get
			{
				return (RuleHandler)_object;
			}
		}
	}
	
	///<summary>
	///流转规则处理器
	///</summary>
	public class AdvanceRuleHandlerParser : RuleHandlerParser
	{
		/// <summary>
		/// Creates the rule handler that the inherited rule handling fills. The same shape repeats
		/// for every RuleHandlerParser subclass below.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new AdvanceRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	///<summary>
	///退回规则处理器
	///</summary>
	public class BackRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new BackRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	///<summary>
	///分支处理器
	///</summary>
	public class ForkRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new ForkRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	///<summary>
	///汇聚处理器
	///</summary>
	public class JoinRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new JoinRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	/// <summary>
	/// 消息预警处理器解析器。
	/// </summary>
	public class NoticeRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new NoticeRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	///<summary>
	///<para>
	///	服务处理器解析器。
	///</para>
	///<para>
	///	<seealso cref="ServiceHandler"/>
	///</para>
	///</summary>
	public class ServiceHandlerParser : HandlerParser
	{
		#region IParser 成员

		protected override object DoCreateObject()
		{
			return new ServiceHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
            
			// The factory picks the parser from the Service object itself. Binding Object to it
			// makes the nested parser fill the handler's existing Service rather than a new one.
			IParser parser = Factory.CreateParser(ServiceHandler.Service);
			parser.Object = ServiceHandler.Service;
			// XMLToObject runs on _content, the handler's own element, so the service is read from
			// the same attributes and not from a child element.
			parser.XMLToObject(_content);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			// Serialization mirrors parsing: the nested parser writes the service onto the same
			// element after the handler's base content.
			IParser parser = Factory.CreateParser(ServiceHandler.Service);
			parser.Object = ServiceHandler.Service;
			parser.ObjectToXML(_content);
		}

		#endregion

		public override void Clear()
		{
			base.Clear();
			
			// Only the service's properties and parameters are emptied; the Service object itself
			// stays attached to the handler.
			ServiceHandler.Service.Properties.Clear();
			ServiceHandler.Service.Parameters.Clear();
		}

		public ServiceHandler ServiceHandler
		{
			get
			{
				return (ServiceHandler)Object;
			}
		}
	}
	
	///<summary>
	///<para>
	///	开始规则处理器解析器。
	///</para>
	///<para>
	///	<seealso cref="StartRuleHandler"/>
	///</para>
	///</summary>
	public class StartRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new StartRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	/// <summary>
	/// 显示预警规则处理器节点解析器。
	/// </summary>
	public class TipsRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new TipsRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	/// <summary>
	/// Inherits the tips rule handling, so Rule children still go into Rules, but creates a
	/// TipsHandler instead.
	/// </summary>
	public class TipsHandlerParser : TipsRuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new TipsHandler();
		}
		
		public TipsHandler TipsHandler
		{
			get
			{
				return (TipsHandler)Object;
			}
		}
	}
	
	///<summary>
	///<para>
	///	用户规则处理器解析器。
	///</para>
	///<para>
	///	<seealso cref="UserRuleHandler"/>
	///</para>
	///</summary>
	public class UserRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new UserRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	///<summary>
	///脚本处理器的解析器。<see cref="ScriptHandler"/>
	///</summary>
	public class ScriptHandlerParser : HandlerParser
	{
		protected override object DoCreateObject()
		{
			return new ScriptHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
            
			// Same delegation as the service handler: the nested parser is bound to the handler's
			// existing Script and reads and writes the handler's own element.
			IParser parser = Factory.CreateParser(ScriptHandler.Script);
			parser.Object = ScriptHandler.Script;
			parser.XMLToObject(_content);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			IParser parser = Factory.CreateParser(ScriptHandler.Script);
			parser.Object = ScriptHandler.Script;
			parser.ObjectToXML(_content);
		}
		public override void Clear()
		{
			base.Clear();			
			// Beyond the base reset, only the script's property list is emptied.
			ScriptHandler.Script.Properties.Clear();
		}

		public ScriptHandler ScriptHandler
		{
			get
			{
				return (ScriptHandler)Object;
			}
		}
	}
	
	///<summary>
	///批准规则处理器
	///</summary>
	public class ApprovalRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new ApprovalRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}

	///<summary>
	///投票规则处理器
	///</summary>
	public class VoteRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new VoteRuleHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	/// <summary>
	/// 转办规则处理器解析器。
	/// </summary>
	public class TransRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new TransRuleHandler();
		}

		protected override void DoParseAttribute()
		{			
			base.DoParseAttribute();
		}
	}
    
	///<summary>
	///抄送规则处理器
	///</summary>
	public class CCRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new CCRuleHandler();
		}
		
		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
		}
	}
	
	///<summary>
	///触发器操作处理器解析器。
	///</summary>
	public class TriggerActionHandlerParser : HandlerParser
	{
		protected override object DoCreateObject()
		{
			return new TriggerActionHandler();
		}
		
		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
            
			// Unlike the other delegating parsers, this one constructs TriggerActionParser
			// directly instead of asking the factory, so the action is always parsed as a trigger
			// action.
			IParser parser = new VALRELIO.Workflow.Process.Parsers.Common.TriggerActionParser();
			parser.Object = TriggerActionHandler.Action;
			// The action is read from the handler's own element into the handler's existing
			// Action.
			parser.XMLToObject(_content);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			IParser parser = new VALRELIO.Workflow.Process.Parsers.Common.TriggerActionParser();
			parser.Object = TriggerActionHandler.Action;
			parser.ObjectToXML(_content);
		}


		public TriggerActionHandler TriggerActionHandler
		{
			get
			{
				return (TriggerActionHandler)_object;
			}
		}
	}
}
