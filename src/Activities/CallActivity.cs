/*
 * Defines the activity kinds of a process graph, all built on Unit: a call activity, a condition
 * activity, a subprocess and a tips activity. Each constructor creates its rule handlers and
 * expressions up front, and the read-only properties hand back those same objects. Rule lists are
 * views onto the handlers' Rules collections. Init adds a default advance rule when none exist,
 * before the base Init registers listeners, and handlers take effect by being registered as
 * internal listeners on actions such as complete or init. A subprocess forwards its container, its
 * code and its node calls to its ProcessRange.
 */
using System;
using System.Collections.Generic;

namespace VALRELIO.Workflow.Process.Activities
{
    using VALRELIO.Workflow.Process.Validators;
    using VALRELIO.Workflow.Process.Common;
    using VALRELIO.Workflow.Process.Handlers;
    using VALRELIO.Workflow.Process.Rules;
    using VALRELIO.Workflow.Process.Events;
    /// <summary>
    /// Common base for the activities below. It adds nothing to Unit.
    /// </summary>
    public class Activity : Unit
    {
        public Activity()
        {
        }
    }
    public class CallActivity : Activity,ITaskRuleSupport, IMultiInstanceSupport, ISkipSupport
    {
        /// <summary>
        /// The handlers are created with the object and never replaced, since every property here
        /// is read-only. The rule lists below are the handlers' Rules collections, so adding to
        /// CallActivityRules, AdvanceRules or NoticeRules changes the handler itself.
        /// </summary>
        private CallActivityRuleHandler _callHandler = new CallActivityRuleHandler();
        private AdvanceRuleHandler _advanceHandler = new AdvanceRuleHandler();
        private NoticeRuleHandler _noticeHandler = new NoticeRuleHandler();
        private Expression _calledElement = new Expression(null);
        private Expression _data = new Expression(null);
        public CallActivity()
        {
            // Each call reports a field as changed from null to its initial object, under the name
            // of its public property.
            base.OnProcessObjectFieldChanged(null, _callHandler, "CallActivityRuleHandler");
            base.OnProcessObjectFieldChanged(null, _advanceHandler, "AdvanceRuleHandler");
            base.OnProcessObjectFieldChanged(null, _noticeHandler, "NoticeRuleHandler");
            
            base.OnProcessObjectFieldChanged(null, _calledElement, "CalledElement");
        }

        [ProcessObjectValidator("", false)]
        public VALRELIO.Workflow.Process.Handlers.CallActivityRuleHandler CallActivityRuleHandler
        {
            get
            {
                return _callHandler;
            }
        }
        /// <summary>
        /// Exposes the call handler as the task rule handler for ITaskRuleSupport. SubProcess
        /// answers the same call from its Range instead.
        /// </summary>
        public VALRELIO.Workflow.Process.Handlers.RuleHandler GetTaskRuleHandler()
        {
            return _callHandler;
        }
        public VALRELIO.Workflow.Process.Validators.ProcessList<VALRELIO.Workflow.Process.Rules.Rule> CallActivityRules
        {
            get
            {
                return _callHandler.Rules;
            }
        }

        [ProcessObjectValidator("", false)]
        public VALRELIO.Workflow.Process.Handlers.AdvanceRuleHandler AdvanceRuleHandler
        {
            get
            {
                return _advanceHandler;
            }
        }
        public VALRELIO.Workflow.Process.Validators.ProcessList<VALRELIO.Workflow.Process.Rules.Rule> AdvanceRules
        {
            get
            {
                return _advanceHandler.Rules;
            }
        }
        [ProcessObjectValidator("", false)]
        public VALRELIO.Workflow.Process.Handlers.NoticeRuleHandler NoticeRuleHandler
        {
            get
            {
                return _noticeHandler;
            }
        }
        public VALRELIO.Workflow.Process.Validators.ProcessList<VALRELIO.Workflow.Process.Rules.Rule> NoticeRules
        {
            get
            {
                return _noticeHandler.Rules;
            }
        }
        [ProcessObjectValidator("", false)]
        [ProcessNotNullOrEmptyValidator(false)]
        public VALRELIO.Workflow.Process.Common.Expression CalledElement
        {
            get
            {
                return _calledElement;
            }
        }
        public VALRELIO.Workflow.Process.Common.Expression Data
        {
            get
            {
                return _data;
            }
        }
        /// <summary>
        /// Hides Unit.OutputUnits with a property that returns the same list but does not carry the
        /// length validator attribute declared on Unit.OutputUnits.
        /// </summary>
        new public List<Unit> OutputUnits
        {
            get
            {
                return base.OutputUnits;
            }
        }
        /// <summary>
        /// Runs from Unit.Init. Calling the base first puts Unit's own complete handlers ahead of
        /// these in the listener list: before complete it holds UnitCompleteHandler, then the
        /// advance handler; after complete it holds UnitComplete2Handler, then the notice handler.
        /// </summary>
        protected override void DoCompleteListener()
        {
            base.DoCompleteListener();
            AddInternalListener("complete", "before", AdvanceRuleHandler);
            AddInternalListener("complete", "after", NoticeRuleHandler);
        }
        public override void Init()
        {
            // An empty advance rule list gets one rule named defaultAdvanceRule. This happens
            // before base.Init, whose DoCompleteListener hooks the advance handler, so the handler
            // already holds a rule when it is registered. A later Init finds that rule and adds no
            // other.
            if (AdvanceRules.Count == 0)
            {
                AdvanceRule advanceRule = new AdvanceRule();
                advanceRule.Name = "defaultAdvanceRule";
                AdvanceRules.Add(advanceRule);
            }
            base.Init();
        }

        /// <summary>
        /// ISkipSupport and IMultiInstanceSupport are answered from the Skip and MultiInstance
        /// values kept on Unit.
        /// </summary>
        public string GetSkip()
        {
            return Skip;
        }
        public VALRELIO.Workflow.Process.Common.MultiInstance GetMultiInstance()
        {
            return MultiInstance;
        }
    }

    public class ConditionActivity : Activity
    {
        /// <summary>
        /// Starts as a condition built from the text true, so a new condition activity holds a
        /// condition before any other is set.
        /// </summary>
        private Condition _condition = new Condition("true");
        public ConditionActivity()
        {
            base.OnProcessObjectFieldChanged(null, _condition, "Condition");
        }
        [ProcessObjectValidator("", false)]
        public VALRELIO.Workflow.Process.Common.Condition Condition
        {
            get
            {
                return this._condition;
            }
        }
    }

    public class SubProcess : Activity, INodeContainer, ITaskRuleSupport, IMultiInstanceSupport, ISkipSupport
    {
        /// <summary>
        /// Holds the subprocess's own nodes. AddNode, RemoveNode, Nodes and both lookups forward to
        /// it.
        /// </summary>
        private ProcessRange _range = new ProcessRange();
        private Expression _data = new Expression(null);
        private AdvanceRuleHandler _advanceHandler = new AdvanceRuleHandler();
        public SubProcess()
        {
            base.OnProcessObjectFieldChanged(null, _range, "Range");
        }
        /// <summary>
        /// These overrides keep the range in step with the subprocess. A container or code set on
        /// the subprocess is copied onto Range after the base has stored it.
        /// </summary>
        protected override void SetContainer(NodeContainer value)
        {
            base.SetContainer(value);
            Range.Container = value;
        }
        protected override void DoSetCode(string value)
        {
            base.DoSetCode(value);
            Range.Code = value;
        }
        [ProcessObjectValidator("", false)]
        public ProcessRange Range 
        {
            get
            {
                return _range;
            }
        }

        public void AddNode(Node node)
        {
            _range.AddNode(node);
        }
        public void RemoveNode(Node node)
        {
            _range.RemoveNode(node);
        }
        public ProcessDictionary<string, Node> Nodes
        {
            get
            {
                return _range.Nodes;
            }
        }
        /// <summary>
        /// includeNodes is handed on unchanged, and its effect is decided inside ProcessRange.
        /// </summary>
        public T TryGetNodeByID<T>(string id, bool includeNodes = true) where T : Node
        {
            return _range.TryGetNodeByID<T>(id, includeNodes);
        }
        public T GetNodeByID<T>(string id, bool includeNodes = true) where T : Node
        {
            return _range.GetNodeByID<T>(id, includeNodes);
        }
        /// <summary>
        /// Call activity rules and notice rules of a subprocess live on its Range, while advance
        /// rules stay on the subprocess's own handler.
        /// </summary>
        public VALRELIO.Workflow.Process.Handlers.RuleHandler GetTaskRuleHandler()
        {
            return Range.CallActivityRuleHandler;
        }
        public VALRELIO.Workflow.Process.Validators.ProcessList<VALRELIO.Workflow.Process.Rules.Rule> CallActivityRules
        {
            get
            {
                return Range.CallActivityRules;
            }
        }
        public VALRELIO.Workflow.Process.Validators.ProcessList<VALRELIO.Workflow.Process.Rules.Rule> NoticeRules
        {
            get
            {
                return Range.NoticeRules;
            }
        }
        /// <summary>
        /// Only the advance handler is hooked here, after Unit's own complete handlers. No notice
        /// handler is added at this level.
        /// </summary>
        protected override void DoCompleteListener()
        {
            base.DoCompleteListener();
            AddInternalListener("complete", "before", AdvanceRuleHandler);
        }
        /// <summary>
        /// Adds the default advance rule as CallActivity does. The subprocess then initializes
        /// itself before its range, so its own listeners are in place before Range.Init runs.
        /// </summary>
        public override void Init()
        {
            if (AdvanceRules.Count == 0)
            {
                AdvanceRule advanceRule = new AdvanceRule();
                advanceRule.Name = "defaultAdvanceRule";
                AdvanceRules.Add(advanceRule);
            }
            base.Init();
            Range.Init();
        }
        /// <summary>
        /// Builds a new list on every read by walking the direct nodes in Nodes.Values order. A
        /// throw event adds its signal when that signal has a name, and a nested subprocess adds
        /// its own AllSignal, so signals at any depth are gathered. Duplicates are not removed: a
        /// subprocess holding throw event T1 with signal S, and an inner subprocess holding T2 with
        /// signal S, yields [S, S].
        /// </summary>
        public List<Signal> AllSignal
        {
            get
            {
                List<Signal> result = new List<Signal>();
                foreach (Node node in this.Nodes.Values)
                {
                    if (node is ThrowEvent)
                    {
                        ThrowEvent e = node as ThrowEvent;
                        if (!string.IsNullOrEmpty(e.Signal.Name))
                        {
                            result.Add(e.Signal);
                        }
                    }
                    else if (node is SubProcess)
                    {
                        SubProcess e = node as SubProcess;
                        List<Signal> signals = e.AllSignal;
                        if (signals.Count > 0)
                        {
                            result.AddRange(signals);
                        }
                    }
                }
                return result;
            }
        }
        public Expression Data
        {
            get
            {
                return _data;
            }
        }
        public AdvanceRuleHandler AdvanceRuleHandler
        {
            get
            {
                return _advanceHandler;
            }
        }
        public VALRELIO.Workflow.Process.Validators.ProcessList<VALRELIO.Workflow.Process.Rules.Rule> AdvanceRules
        {
            get
            {
                return _advanceHandler.Rules;
            }
        }
        new public List<Unit> OutputUnits
        {
            get
            {
                return base.OutputUnits;
            }
        }
        public string GetSkip()
        {
            return Skip;
        }
        public VALRELIO.Workflow.Process.Common.MultiInstance GetMultiInstance()
        {
            return MultiInstance;
        }
    }

    public class TipsActivity : Activity
    {
        private TipsRuleHandler _handler = new TipsRuleHandler();
        public TipsActivity()
        {
            _handler.InUnit = true;
            base.OnProcessObjectFieldChanged(null, _handler, "Handler");
        }
        public VALRELIO.Workflow.Process.Validators.ProcessList<VALRELIO.Workflow.Process.Rules.Rule> TipsRules
        {
            get
            {
                return _handler.Rules;
            }
        }
        [ProcessObjectValidator("", false)]
        public TipsRuleHandler Handler
        {
            get
            {
                return this._handler;
            }
        }
        /// <summary>
        /// The tips handler is registered after base.Init, so on the init action it follows Unit's
        /// own init-after handlers: UnitInitHandler, SkipHandler, MultiInstanceHandler, then this
        /// one.
        /// </summary>
        public override void Init()
        {
            base.Init();
            AddInternalListener("init", "after", this._handler);
        }
        new public List<Unit> OutputUnits
        {
            get
            {
                return base.OutputUnits;
            }
        }
    }
}
