/*
 * Maps workflow model types and XML element names to parser classes, and builds parser instances
 * that share one process and this factory. A static constructor fills three lookup tables once:
 * model type to parser type, model type to its canonical element name, and element name (aliases
 * included) to parser type. CreateParser by name serves reading, while CreateParser by object and
 * GetElementName serve writing. Both CreateParser overloads go through DoCreateParser, which wires
 * up each new parser and records it. After the tree has been read, Init walks the recorded parsers
 * in creation order for the second pass.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Gatewaies;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Operations;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Parsers.Activities;
using VALRELIO.Workflow.Process.Parsers.Common;
using VALRELIO.Workflow.Process.Parsers.Events;
using VALRELIO.Workflow.Process.Parsers.Gatewaies;
using VALRELIO.Workflow.Process.Parsers.Handlers;
using VALRELIO.Workflow.Process.Parsers.Operations;
using VALRELIO.Workflow.Process.Parsers.Rules;
using VALRELIO.Workflow.Process.Parsers.Tasks;

namespace VALRELIO.Workflow.Process.Parsers
{
    /// <summary>
    /// Makes the parser for an element name or a model object, handing on itself and the process
    /// of the parser that owns it. It keeps every parser it makes, so that Init can run the second
    /// pass on them once the whole tree is read.
    /// </summary>
    public class ParserFactory : IParserFactory
    {
        /// <summary>
        /// Keyed by exact runtime model type and filled only by Add, so aliases never appear here
        /// and a subclass with no entry of its own finds nothing.
        /// </summary>
        private static Dictionary<Type, Type> _typeParsers = new Dictionary<Type, Type>();
        /// <summary>
        /// Canonical element name per model type, as Add derived it or was given it; GetElementName
        /// answers from this table alone, so a VoteItem is named "item" and never "voteItem".
        /// </summary>
        private static Dictionary<Type, string> _elementNames = new Dictionary<Type, string>();
        /// <summary>
        /// Every name a reader may meet: the names from Add plus the aliases. Lookups use the
        /// default comparer, so they are case-sensitive.
        /// </summary>
        private static Dictionary<string, Type> _nameParsers = new Dictionary<string, Type>();

        /// <summary>
        /// Its Process is read each time a parser is made, not once here, so the owner's process
        /// may be assigned after construction as long as that happens before the first CreateParser
        /// call.
        /// </summary>
        private IParser _owner;
        /// <summary>
        /// Every parser made by this instance, in creation order, which Init walks. The three
        /// tables above are static and shared by all factories, while this list belongs to one
        /// factory.
        /// </summary>
        private List<IParser> _parsers = new List<IParser>();

        /// <summary>
        /// Runs once before first use. Dictionary.Add throws on a repeated key, so registering the
        /// same model type or name twice, or adding an alias equal to an existing name, fails the
        /// type initializer, and every later use of ParserFactory then throws
        /// TypeInitializationException.
        /// </summary>
        static ParserFactory()
        {
            Add(typeof(ProcessRange), typeof(RangeParser));
            Add(typeof(NodeContainer), typeof(NodeContainerParser));
            Add(typeof(StartEvent), typeof(StartEventParser));
            Add(typeof(CatchEvent), typeof(CatchEventParser));
            Add(typeof(ThrowEvent), typeof(ThrowEventParser));
            Add(typeof(EndEvent), typeof(EndEventParser));
            Add(typeof(UserTask), typeof(UserTaskParser));
            Add(typeof(ApprovalTask), typeof(ApprovalTaskParser));
            Add(typeof(VoteTask), typeof(VoteTaskParser));
            Add(typeof(FreeTask), typeof(FreeTaskParser));
            Add(typeof(HandlerTask), typeof(HandlerTaskParser));
            Add(typeof(BusinessRuleTask), typeof(BusinessRuleTaskParser));
            Add(typeof(ICUTask), typeof(ICUTaskParser));
            Add(typeof(MailTask), typeof(MailTaskParser));
            Add(typeof(MessageTask), typeof(MessageTaskParser));
            Add(typeof(ReceiveTask), typeof(ReceiveTaskParser));
            Add(typeof(SendTask), typeof(SendTaskParser));
            Add(typeof(ScriptTask), typeof(ScriptTaskParser));
            Add(typeof(ServiceTask), typeof(ServiceTaskParser));
            Add(typeof(CallActivity), typeof(CallActivityParser));
            Add(typeof(ConditionActivity), typeof(ConditionActivityParser));
            Add(typeof(SubProcess), typeof(SubProcessParser));
            Add(typeof(TipsActivity), typeof(TipsActivityParser));
            Add(typeof(ConditionGateway), typeof(ConditionGatewayParser));
            Add(typeof(ComplexGateway), typeof(ComplexGatewayParser));
            Add(typeof(ExclusiveGateway), typeof(ExclusiveGatewayParser));
            Add(typeof(ParallelGateway), typeof(ParallelGatewayParser));
            Add(typeof(Transition), typeof(TransiactionParser));
            Add(typeof(SequenceFlow), typeof(SequenceFlowParser));

            Add(typeof(Name), typeof(NameParser));
            Add(typeof(NamedValue), typeof(NamedValueParser));
            // Qualified to tell the model's Attribute apart from System.Attribute, which the using
            // System directive also brings into scope.
            Add(typeof(VALRELIO.Workflow.Process.Common.Attribute), typeof(AttributeParser));
            Add(typeof(Property), typeof(PropertyParser));
            Add(typeof(TaskAttribute), typeof(TaskAttributeParser));
            Add(typeof(Parameter), typeof(ParameterParser));
            Add(typeof(ExecutorParameter), typeof(ExecutorParameterParser));
            Add(typeof(ServiceParameter), typeof(ServiceParameterParser));
            Add(typeof(SignalParameter), typeof(SignalParameterParser));
            Add(typeof(Signal), typeof(SignalParser));
            Add(typeof(Expression), typeof(ExpressionParser));
            Add(typeof(Condition), typeof(ConditionParser));
            Add(typeof(Executor), typeof(ExecutorParser));
            Add(typeof(MultiInstance), typeof(MultiInstanceParser));
            Add(typeof(ConditionItem), typeof(ConditionItemParser));
            Add(typeof(UI), typeof(UIParser));
            Add(typeof(Operate), typeof(OperateParser));
            // The only registration with an explicit name; without it the derived name would be
            // "voteItem".
            Add(typeof(VoteItem), typeof(VoteItemParser), "item");
            Add(typeof(Approval), typeof(ApprovalParser));
            Add(typeof(Vote), typeof(VoteParser));
            Add(typeof(Script), typeof(ScriptParser));
            Add(typeof(Service), typeof(ServiceParser));
            Add(typeof(Calendar), typeof(CalendarParser));
            Add(typeof(UnitsRef), typeof(UnitsRefParser));
            Add(typeof(TriggerAction), typeof(TriggerActionParser));
            Add(typeof(Trigger), typeof(TriggerParser));
            Add(typeof(Listener), typeof(ListenerParser));
            Add(typeof(EntityListener), typeof(EntityListenerParser));
            Add(typeof(Entity), typeof(EntityParser));
            Add(typeof(Subscriber), typeof(SubscriberParser));

            Add(typeof(StartRule), typeof(StartRuleParser));
            Add(typeof(CallActivityRule), typeof(CallActivityRuleParser));
            Add(typeof(NoticeRule), typeof(NoticeRuleParser));
            Add(typeof(BackRule), typeof(BackRuleParser));
            Add(typeof(UserRule), typeof(UserRuleParser));
            Add(typeof(AdvanceRule), typeof(AdvanceRuleParser));
            Add(typeof(TransRule), typeof(TransRuleParser));
            Add(typeof(CCRule), typeof(CCRuleParser));
            Add(typeof(TipsRule), typeof(TipsRuleParser));
            Add(typeof(TriggerRule), typeof(TriggerRuleParser));
            Add(typeof(VoteRule), typeof(VoteRuleParser));
            Add(typeof(ApprovalRule), typeof(ApprovalRuleParser));
            Add(typeof(ForkRule), typeof(ForkRuleParser));
            Add(typeof(JoinRule), typeof(JoinRuleParser));
            Add(typeof(ForkFlow), typeof(ForkFlowParser));
            Add(typeof(JoinFlow), typeof(JoinFlowParser));

            Add(typeof(AdvanceRuleHandler), typeof(AdvanceRuleHandlerParser));
            Add(typeof(BackRuleHandler), typeof(BackRuleHandlerParser));
            Add(typeof(ForkRuleHandler), typeof(ForkRuleHandlerParser));
            Add(typeof(JoinRuleHandler), typeof(JoinRuleHandlerParser));
            Add(typeof(NoticeRuleHandler), typeof(NoticeRuleHandlerParser));
            Add(typeof(ServiceHandler), typeof(ServiceHandlerParser));
            Add(typeof(StartRuleHandler), typeof(StartRuleHandlerParser));
            Add(typeof(CallActivityRuleHandler), typeof(CallActivityRuleHandlerParser));
            Add(typeof(TipsRuleHandler), typeof(TipsRuleHandlerParser));
            Add(typeof(TipsHandler), typeof(TipsHandlerParser));
            Add(typeof(UserRuleHandler), typeof(UserRuleHandlerParser));
            Add(typeof(ScriptHandler), typeof(ScriptHandlerParser));
            Add(typeof(ApprovalRuleHandler), typeof(ApprovalRuleHandlerParser));
            Add(typeof(VoteRuleHandler), typeof(VoteRuleHandlerParser));
            Add(typeof(TransRuleHandler), typeof(TransRuleHandlerParser));
            Add(typeof(CCRuleHandler), typeof(CCRuleHandlerParser));
            Add(typeof(TriggerActionHandler), typeof(TriggerActionHandlerParser));
            Add(typeof(TriggerRuleHandler), typeof(TriggerRuleHandlerParser));
            Add(typeof(CatchSignalHandler), typeof(CatchSignalHandlerParser));
            Add(typeof(ThrowSignalHandler), typeof(ThrowSignalHandlerParser));
            Add(typeof(MailHandler), typeof(MailHandlerParser));
            Add(typeof(MessageHandler), typeof(MessageHandlerParser));
            Add(typeof(OperationHandler), typeof(OperationHandlerParser));

            Add(typeof(AbortOperation), typeof(AbortOperationParser));
            Add(typeof(AbortOperation2), typeof(AbortOperation2Parser));
            Add(typeof(AdvanceOperation), typeof(AdvanceOperationParser));
            Add(typeof(BackOperation), typeof(BackOperationParser));
            Add(typeof(PlayOperation), typeof(PlayOperationParser));
            Add(typeof(StartAndAdvanceOperation), typeof(StartAndAdvanceOperationParser));
            Add(typeof(ScriptOperation), typeof(ScriptOperationParser));
            Add(typeof(StartOperation), typeof(StartOperationParser));
            Add(typeof(PauseOperation), typeof(PauseOperationParser));
            Add(typeof(DeleteOperation), typeof(DeleteOperationParser));
            Add(typeof(RefreshOperation), typeof(RefreshOperationParser));
            Add(typeof(TransOperation), typeof(TransOperationParser));
            Add(typeof(SignalOperation), typeof(SignalOperationParser));

            // Element names that the parsers give to an object by the member that holds it.
            Alias(typeof(ConditionParser), "backCondition", "advanceCondition");
            Alias(typeof(ExpressionParser), "errorMessage", "topics", "content", "description", "priority", "calledElement", "calledData", "tips", "limit", "warning", "ui", "action");
            Alias(typeof(ExecutorParser), "urger", "controller", "creator", "modifier", "org", "executorRange");
            Alias(typeof(UnitsRefParser), "predefined", "jump", "adhoc");
            Alias(typeof(PropertyParser), "propertyRef");
            Alias(typeof(NameParser), "result", "remark");
        }

        /// <summary>
        /// The element name is the class name with its first letter lower-cased unless given.
        /// </summary>
        private static void Add(Type modelType, Type parserType, string elementName = null)
        {
            // Worked example: StartEvent becomes "startEvent", while ICUTask becomes "iCUTask",
            // because only the first character is changed.
            if (elementName == null)
            {
                elementName = char.ToLowerInvariant(modelType.Name[0]) + modelType.Name.Substring(1);
            }
            // All three tables are written with Add, so the first collision throws before any
            // later registration runs.
            _typeParsers.Add(modelType, parserType);
            _elementNames.Add(modelType, elementName);
            _nameParsers.Add(elementName, parserType);
        }

        /// <summary>
        /// Aliases only feed name lookup. Reading an element under an alias builds the given
        /// parser, but writing still uses the canonical name from _elementNames, so any member that
        /// needs an alias must pass it explicitly, as the rule parsers do with "advanceCondition"
        /// or "executorRange".
        /// </summary>
        private static void Alias(Type parserType, params string[] elementNames)
        {
            foreach (string elementName in elementNames)
            {
                // Throws ArgumentException if an alias repeats any name already present.
                _nameParsers.Add(elementName, parserType);
            }
        }

        /// <param name="owner">The parser whose Process every parser made here gets.</param>
        public ParserFactory(IParser owner)
        {
            _owner = owner;
        }

        private IParser DoCreateParser(Type parserType)
        {
            // The parser type needs a public parameterless constructor; otherwise Activator throws
            // here.
            IParser parser = (IParser)Activator.CreateInstance(parserType);
            // Factory and Process are set before the parser is returned, so the children it
            // creates while parsing come from this same factory and see the same process.
            parser.Factory = this;
            parser.Process = _owner.Process;
            // Recorded for Init, so every parser made through either CreateParser overload joins
            // the second pass.
            _parsers.Add(parser);
            return parser;
        }

        public IParser CreateParser(string elementName)
        {
            Type parserType;
            // A null elementName makes TryGetValue throw ArgumentNullException instead of reaching
            // the process exception below.
            if (!_nameParsers.TryGetValue(elementName, out parserType))
            {
                // An unknown element name stops the parse here with the name as detail; there is
                // no fallback parser.
                throw new VALRELIOProcessException(ProcessErrorCode.UNKNOW_TAG, elementName);
            }
            return DoCreateParser(parserType);
        }

        /// <summary>
        /// Matches the exact runtime type, so an EndEvent gets the end event parser and not the
        /// throw event one.
        /// </summary>
        public IParser CreateParser(object obj)
        {
            Type parserType;
            // obj == null is tested first so GetType is never called on null; in that case the
            // error carries the text "null".
            if (obj == null || !_typeParsers.TryGetValue(obj.GetType(), out parserType))
            {
                throw new VALRELIOProcessException(ProcessErrorCode.UNKNOW_TYPE, obj == null ? "null" : obj.GetType().FullName);
            }
            return DoCreateParser(parserType);
        }

        public string GetElementName(object obj)
        {
            string elementName;
            // Uses the same exact-type rule as CreateParser(object), so an instance of a subclass
            // without its own registration fails here too.
            if (obj == null || !_elementNames.TryGetValue(obj.GetType(), out elementName))
            {
                throw new VALRELIOProcessException(ProcessErrorCode.UNKNOW_TYPE, obj == null ? "null" : obj.GetType().FullName);
            }
            return elementName;
        }

        /// <summary>
        /// The second pass: links transitions, gateway branches and unit references by code.
        /// </summary>
        public void Init()
        {
            // Count is read on every pass, so parsers appended while an Init call runs are
            // initialised as well; a foreach over the list would throw InvalidOperationException
            // on such an append.
            for (int i = 0; i < _parsers.Count; i++)
            {
                _parsers[i].Init();
            }
        }
    }
}
