/*
 * Parses handler types. The two rule-handler parsers only choose the object to create and leave
 * everything else to RuleHandlerParser. The others extend HandlerParser. The catching handler
 * names its signal in a plain string attribute. The throwing handler owns a Signal object that its
 * child is parsed into in place. The operation handler takes its operation from a child element.
 */
namespace VALRELIO.Workflow.Process.Parsers.Handlers
{
	using VALRELIO.Workflow.Process.Common;
	using VALRELIO.Workflow.Process.Handlers;
	using VALRELIO.Workflow.Process.Operations;
	using VALRELIO.Workflow.Process.Parsers.Common;

	///<summary>
	///流程跳转处理器解析器。<see cref="CallActivityRuleHandler"/>
	///</summary>
	public class CallActivityRuleHandlerParser : RuleHandlerParser
	{
		/// <summary>
		/// Only creation differs here. RuleHandlerParser handles the attributes and children.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new CallActivityRuleHandler();
		}
	}

	///<summary>
	///激发规则处理器解析器。<see cref="TriggerRuleHandler"/>
	///</summary>
	public class TriggerRuleHandlerParser : RuleHandlerParser
	{
		protected override object DoCreateObject()
		{
			return new TriggerRuleHandler();
		}
	}

	///<summary>
	///信号处理器解析器：the caught signal in the "signal" attribute.<see cref="CatchSignalHandler"/>
	///</summary>
	public class CatchSignalHandlerParser : HandlerParser
	{
		protected override object DoCreateObject()
		{
			return new CatchSignalHandler();
		}

		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			// The signal is read after the base attributes and falls back to empty.
			CatchSignalHandler.Signal = _content.GetAttributeStringValue("signal", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("signal", CatchSignalHandler.Signal, "");
		}

		public CatchSignalHandler CatchSignalHandler
		{
			get { return (CatchSignalHandler)Object; }
		}
	}

	///<summary>
	///抛信号处理器解析器：its signal child fills the handler's own Signal.<see cref="ThrowSignalHandler"/>
	///</summary>
	public class ThrowSignalHandlerParser : HandlerParser
	{
		protected override object DoCreateObject()
		{
			return new ThrowSignalHandler();
		}

		protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
		{
			// The match is by parser type, so any element handled by a SignalParser fills this one
			// Signal. Several such children all write into the same object.
			if (parser is SignalParser)
			{
				parser.Object = ThrowSignalHandler.Signal;
				return;
			}
			base.DoBeforeParseChildNode(node, parser);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			// The signal is written only when enabled. No element name is passed, unlike the named
			// calls elsewhere.
			if (ThrowSignalHandler.Signal.Enabled) DoSerializeObject(ThrowSignalHandler.Signal);
		}

		public ThrowSignalHandler ThrowSignalHandler
		{
			get { return (ThrowSignalHandler)Object; }
		}
	}

	///<summary>
	///邮件触发器解析器。<see cref="MailHandler"/>
	///</summary>
	public class MailHandlerParser : HandlerParser
	{
		protected override object DoCreateObject()
		{
			return new MailHandler();
		}
	}

	///<summary>
	///消息触发器解析器。<see cref="MessageHandler"/>
	///</summary>
	public class MessageHandlerParser : HandlerParser
	{
		protected override object DoCreateObject()
		{
			return new MessageHandler();
		}
	}

	///<summary>
	///操作处理器解析器：the operation as a child element.<see cref="OperationHandler"/>
	///</summary>
	public class OperationHandlerParser : HandlerParser
	{
		protected override object DoCreateObject()
		{
			return new OperationHandler();
		}

		protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
		{
			// This is an assignment, not a list add, so with several operation children the last
			// one wins.
			if (parser.Object is ProcessOperation)
			{
				OperationHandler.Operation = (ProcessOperation)parser.Object;
				return;
			}
			base.DoAfterParseChildNode(node, parser);
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			// Nothing is written when no operation was set.
			if (OperationHandler.Operation != null) DoSerializeObject(OperationHandler.Operation);
		}

		public OperationHandler OperationHandler
		{
			get { return (OperationHandler)Object; }
		}
	}
}
