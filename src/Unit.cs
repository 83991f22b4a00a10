/*
 * Models a flow unit in the process graph and keeps its connections in two forms: every transition
 * and, for sequence flows, the flow itself plus the unit at its other end. Adding or removing a
 * sequence flow on one unit also updates the neighbour's unit list. On top of those lists,
 * breadth-first walks collect all upstream or downstream units, and the fork search uses the
 * upstream walks to find the unit where incoming branches meet. Init registers the unit's internal
 * listeners in a fixed order, through virtual hooks that subclasses extend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process
{
    public class Unit : Node
    {
        /// <summary>
        /// Returned by Skip and by GetSkip on the activities. It stays null until set.
        /// </summary>
        private string _skip = null;
        private List<Transition> _inputTransitions = new List<Transition>();
        private List<Transition> _outputTransitions = new List<Transition>();
        private List<SequenceFlow> _inputFlows = new List<SequenceFlow>();
        private List<SequenceFlow> _outputFlows = new List<SequenceFlow>();
        /// <summary>
        /// Units at the other end of the sequence flows. Unlike the flow lists, these can hold the
        /// same unit more than once, and the remove methods compare that count with the flows still
        /// left.
        /// </summary>
        private List<Unit> _inputUnits = new List<Unit>(); 
        private List<Unit> _outputUnits = new List<Unit>(); 
        private MultiInstance _multiInstance = new MultiInstance();
        public Unit()
        {
            base.OnProcessObjectFieldChanged(null, _multiInstance, "MultiInstance");
        }

        /// <summary>
        /// A transition that is not a SequenceFlow is kept only in the transition list. For a flow,
        /// this unit always records the source, but it adds itself to the source's output units
        /// only when it is not already there. A flow without a source stops once the flow itself is
        /// recorded.
        /// </summary>
        public void AddInputTransition(Transition transition)
        {
            _inputTransitions.Add(transition);
            if (transition is SequenceFlow)
            {
                SequenceFlow flow = (SequenceFlow)transition;
                _inputFlows.Add(flow);
                if (flow.Source == null)
                {
                    return;
                }
                _inputUnits.Add(flow.Source);
                if (flow.Source._outputUnits.Contains(this))
                {
                    return;
                }
                flow.Source._outputUnits.Add(this);
            }
        }
        /// <summary>
        /// Does nothing for a transition that is not registered. Removing a unit from the list
        /// takes out only one occurrence, which matters when there are parallel flows between the
        /// same two units: while another flow still joins them, each end keeps the other once.
        /// </summary>
        public void RemoveInputTransition(Transition transition)
        {
            if (_inputTransitions.Contains(transition) == false)
            {
                return;
            }
            this._inputTransitions.Remove(transition);
            if (transition is SequenceFlow)
            {
                SequenceFlow flow = (SequenceFlow)transition;
                _inputFlows.Remove(flow);
                if (flow.Source == null)
                {
                    return;
                }
                // Example: two flows, f1 and f2, come from S. Removing f1 leaves remaining = 1. If
                // S is listed twice among the input units, one entry goes and one stays, and S
                // keeps its single entry for this unit. Once f2 is removed too, remaining = 0 and
                // the last entries on both sides are removed.
                int remaining = _inputFlows.Count(f => f.Source == flow.Source);
                if (_inputUnits.Count(u => u == flow.Source) > remaining)
                {
                    _inputUnits.Remove(flow.Source);
                }
                if (flow.Source._outputUnits.Count(u => u == this) > remaining)
                {
                    flow.Source._outputUnits.Remove(this);
                }
            }
        }
        public List<Transition> InputTransitions
        {
            get
            {
                return _inputTransitions;
            }
        }

        /// <summary>
        /// Mirrors AddInputTransition on the target side. The target is always added here, and this
        /// unit is added to the target's input units only when it is missing.
        /// </summary>
        public void AddOutputTransition(Transition transition)
        {
            _outputTransitions.Add(transition);
            if (transition is SequenceFlow)
            {
                SequenceFlow flow = (SequenceFlow)transition;
                _outputFlows.Add(flow);
                if (flow.Target == null)
                {
                    return;
                }
                _outputUnits.Add(flow.Target);
                if (flow.Target._inputUnits.Contains(this))
                {
                    return;
                }
                flow.Target._inputUnits.Add(this);
            }
        }
        /// <summary>
        /// Same counting as RemoveInputTransition, matched on Target instead of Source. A
        /// transition that is not registered is ignored.
        /// </summary>
        public void RemoveOutputTransition(Transition transition)
        {
            if (_outputTransitions.Contains(transition) == false)
            {
                return;
            }
            this._outputTransitions.Remove(transition);
            if (transition is SequenceFlow)
            {
                SequenceFlow flow = (SequenceFlow)transition;
                _outputFlows.Remove(flow);
                if (flow.Target == null)
                {
                    return;
                }
                int remaining = _outputFlows.Count(f => f.Target == flow.Target);
                if (_outputUnits.Count(u => u == flow.Target) > remaining)
                {
                    _outputUnits.Remove(flow.Target);
                }
                if (flow.Target._inputUnits.Count(u => u == this) > remaining)
                {
                    flow.Target._inputUnits.Remove(this);
                }
            }
        }
        public List<Transition> OutputTransitions
        {
            get
            {
                return _outputTransitions;
            }
        }
        [ProcessListUnitRepeatValidator(true,false)]
        public List<SequenceFlow> InputFlows
        {
            get
            {
                return this._inputFlows;
            }
        }
        /// <summary>
        /// The validator's range of 1 to Int32.MaxValue asks for at least one input unit;
        /// OutputUnits below carries the same range.
        /// </summary>
        [ProcessListMustLengthRangValidator(MustLengthType.InputFlow,1, Int32.MaxValue, false)]
        public List<Unit> InputUnits
        {
            get
            {
                return this._inputUnits;
            }
        }
        [ProcessListUnitRepeatValidator(false , false)]
        public List<SequenceFlow> OutputFlows
        {
            get
            {
                return _outputFlows;
            }
        }
        [ProcessListMustLengthRangValidator(MustLengthType.OutputFlow, 1, Int32.MaxValue, false)]
        public List<Unit> OutputUnits
        {
            get
            {
                return _outputUnits;
            }
        }

        /// <summary>
        /// Returns the first flow from that unit in the order the flows were added, or null. With
        /// parallel flows from one source, only the earliest is returned.
        /// </summary>
        public SequenceFlow TryGetInputFlowByFromUnit(Unit from)
        {
            for (int i = 0; i < _inputFlows.Count; i++)
            {
                SequenceFlow flow = _inputFlows[i];
                if (flow.Source == from)
                {
                    return flow;
                }
            }
            return null;
        }
        /// <summary>
        /// Throwing variant. The exception carries this unit's name and the source unit's name.
        /// </summary>
        public SequenceFlow GetInputFlowByFromUnit(Unit from)
        {
            SequenceFlow flow = TryGetInputFlowByFromUnit(from);
            if (flow == null)
            {
                throw new VALRELIOProcessException("000003$NOT_FOUND_INPUT", this.Name, from.Name);
            }
            return flow;
        }
        public SequenceFlow TryGetOutputFlowByToUnit(Unit to)
        {
            for (int i = 0; i < _outputFlows.Count; i++)
            {
                SequenceFlow flow = _outputFlows[i];
                if (flow.Target == to)
                    return flow;
            }
            return null;
        }
        public SequenceFlow GetOuputFlowByToUnit(Unit to)
        {
            SequenceFlow flow = TryGetOutputFlowByToUnit(to);
            if (flow == null)
            {
                throw new VALRELIOProcessException("000004$NOT_FOUND_OUTPUT", this.Name,to.Name);
            }
            return flow;
        }
        /// <summary>
        /// Breadth-first walk upward, one level of input units per call. Each parent not yet in
        /// passedUnits is added; the stop unit is added but not expanded, so the walk does not go
        /// past it. A unit is expanded only when it is first added, so a cycle ends the walk
        /// instead of looping. includeUnit applies only to the start units, because the recursive
        /// call leaves it at false.
        /// </summary>
        private void DoGetPassedUnits(List<Unit> units, Unit stop, List<Unit> passedUnits, bool includeUnit = false)
        {
            List<Unit> nextUnits = new List<Unit>();
            for (int i = 0; i < units.Count; i++)
            {
                Unit unit = units[i];
                if (includeUnit)
                {
                    passedUnits.Add(unit);
                }
                for (int j = 0; j < unit.InputUnits.Count; j++)
                {
                    Unit parent = unit.InputUnits[j];
                    if (!passedUnits.Contains(parent))
                    {
                        passedUnits.Add(parent);
                        if (parent != stop)
                        {
                            nextUnits.Add(parent);
                        }
                    }
                }
            }
            if (nextUnits.Count == 0)
            {
                return;
            }
            DoGetPassedUnits(nextUnits, stop, passedUnits);
        }
        /// <summary>
        /// Example: for A -&gt; B -&gt; C, C.GetPassedUnits(null, list, true) fills [C, B, A], and
        /// with stop B it fills [C, B]. The list is not cleared first, so units already in it are
        /// neither added again nor walked past.
        /// </summary>
        public void GetPassedUnits(Unit stop, List<Unit> passedUnits, bool includeUnit=false)
        {
            List<Unit> startUnits = new List<Unit>();
            startUnits.Add(this);
            DoGetPassedUnits(startUnits, stop, passedUnits, includeUnit);
        }
        /// <summary>
        /// Same walk as DoGetPassedUnits, going downward through output units.
        /// </summary>
        private void DoGetFollowUnits(List<Unit> units, Unit stop, List<Unit> followUnits, bool includeUnit = false)
        {
            List<Unit> nextUnits = new List<Unit>();
            for (int i = 0; i < units.Count; i++)
            {
                Unit unit = units[i];
                if (includeUnit)
                {
                    followUnits.Add(unit);
                }
                for (int j = 0; j < unit.OutputUnits.Count; j++)
                {
                    Unit follow = unit.OutputUnits[j];
                    if (!followUnits.Contains(follow))
                    {
                        followUnits.Add(follow);
                        if (follow != stop)
                        {
                            nextUnits.Add(follow);
                        }
                    }
                }
            }
            if (nextUnits.Count == 0)
            {
                return;
            }
            DoGetFollowUnits(nextUnits, stop, followUnits);
        }
        public void GetFollowUnits(Unit stop, List<Unit> followUnits, bool includeUnit = false)
        {
            List<Unit> startUnits = new List<Unit>();
            startUnits.Add(this);
            DoGetFollowUnits(startUnits, stop, followUnits, includeUnit);
        }
        /// <summary>
        /// Looks for the unit where the branches entering this unit start. Each input's upstream
        /// list is built breadth-first with the input itself first. The first entry of the first
        /// input's list that also appears in every other list is returned. Example: A feeds B and
        /// C, and both feed D. For D the lists are [B, A, ...] and [C, A, ...]; B is missing from
        /// the second list and A is in both, so A is returned. With a single input, that input
        /// itself is returned, and a unit without inputs gives null.
        /// </summary>
        public Unit TryGetForkUnit(List<Unit> passedUnits = null)
        {
            if (_inputUnits.Count == 0)
            {
                return null;
            }
            List<List<Unit>> units = new List<List<Unit>>();
            for (int j = 0; j < InputUnits.Count; j++)
            {
                Unit input = InputUnits[j];
                List<Unit> passed = new List<Unit>();
                input.GetPassedUnits(null, passed, true);
                units.Add(passed);
            }
            List<Unit> firstUnits = units[0];
            for (int i = 0; i < firstUnits.Count; i++)
            {
                bool findAll = true;
                Unit unit = firstUnits[i];
                for (int j = 0; j < units.Count; j++)
                {
                    int index = units[j].IndexOf(unit);
                    if (index == -1)
                    {
                        findAll = false;
                        break;
                    }
                    // For each list checked, the entries that come before the candidate are
                    // appended to passedUnits when one is given.
                    for (int k = 0; k < index; k++)
                    {
                        if (passedUnits != null)
                        {
                            passedUnits.Add(units[j][k]);
                        }
                    }
                }
                if (findAll)
                {
                    return unit;
                }
            }
            return null;
        }
        public Unit GetForkUnit(List<Unit> passedUnits = null)
        {
            Unit forkUnit = TryGetForkUnit(passedUnits);
            if (forkUnit == null)
            {
                throw new VALRELIOProcessException("000005$NOT_FOUND_FORK", Name);
            }
            return forkUnit;
        }
        /// <summary>
        /// Virtual hooks called by Init. An override that calls the base first keeps Unit's
        /// handlers ahead of its own for the same action and phase.
        /// </summary>
        protected virtual void DoStartListener()
        {
            AddInternalListener("start", "before", new UnitStartHandler());
            AddInternalListener("start", "after", new UnitStartHandler2());
        }
        protected virtual void DoInitListener()
        {
            AddInternalListener("init", "after", new UnitInitHandler());
        }
        protected virtual void DoCompleteListener()
        {
            AddInternalListener("complete", "before", new UnitCompleteHandler());
            AddInternalListener("complete", "after", new UnitComplete2Handler());
        }
        /// <summary>
        /// Listeners are added in a fixed order: start; init with UnitInitHandler, then
        /// SkipHandler, then MultiInstanceHandler; complete; change; prophet; and then one listener
        /// for each trigger that has rules.
        /// </summary>
        public override void Init()
        {
            base.Init();
            DoStartListener();
            DoInitListener();
            AddInternalListener("init", "after", new SkipHandler());
            AddInternalListener("init", "after", new MultiInstanceHandler());
            DoCompleteListener();
            AddInternalListener("change", "after", new ChangeHandler());
            AddInternalListener("prophet", "after", new ProphetHandler());
            for (int i = 0; i < Triggers.Count; i++)
            {
                Trigger trigger = Triggers[i];
                if (trigger.TriggerRules.Count > 0)
                {
                    // Example: a trigger whose Action is start hooks its rule handler on the
                    // action startTrigger, phase after. A trigger without rules gets no listener.
                    AddInternalListener(trigger.Action + "Trigger", "after", trigger.TriggerRuleHandler);
                }
            }
        }
        [ProcessObjectValidator("", false)]
        public MultiInstance MultiInstance
        {
            get
            {
                return _multiInstance;
            }
        }

        public string Skip
        {
            get
            {
                return _skip;
            }
            set
            {
                _skip = value;
            }
        }
        /// <summary>
        /// Looks only one step ahead, at the targets of this unit's output transitions, and adds to
        /// nodes each CatchEvent target that matches name.
        /// </summary>
        public override void GetCatchers(string name, List<Node> nodes)
        {
            base.GetCatchers(name, nodes);
            for (int i = 0; i < this.OutputTransitions.Count;i ++)
            {
                Unit target = this.OutputTransitions[i].Target;
                if (target is VALRELIO.Workflow.Process.Events.CatchEvent
                    && name.Equals(((VALRELIO.Workflow.Process.Events.CatchEvent)target).Signal))
                {
                    nodes.Add(target);
                }
            }
        }
        /// <summary>
        /// Returns a new list holding the output flows as Node values, so callers can change it
        /// without touching OutputFlows.
        /// </summary>
        public List<Node> GetOutputFlowNodes()
        {
            List<Node> nodes = new List<Node>();
            for (int i = 0; i < OutputFlows.Count; i ++)
            {
                nodes.Add(OutputFlows[i]);
            }
            return nodes;
        }
    }
}
