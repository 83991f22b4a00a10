/*
 * Defines routing gateways for a process graph. Gateway treats any gateway with more than one
 * input flow as a join. ConditionGateway picks between a true and a false target under a
 * Condition. ComplexGateway keeps fork and join rule handlers and registers them as "before"
 * listeners on "start" and "complete". ParallelGateway builds one default rule at Init from its
 * own connections, then lets ComplexGateway register the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Gatewaies
{
	//网关
	public class Gateway : Unit
	{	
		public bool Join
		{
			// Worked case: two incoming flows give true; one or zero give false.
			get{ return this.InputFlows.Count > 1; }
		}
	}

	//条件路由
	public class ConditionGateway : Gateway
	{
		private Unit _trueUnit ;
		private Unit _falseUnit;
		/// <summary>
		/// Starts as the expression "true" and is reported under "Condition" by the constructor;
		/// only the Condition property exposes it, read-only.
		/// </summary>
		private Condition _condition = new Condition("true"); //条件表达式

        public ConditionGateway()
        {
            this.OnProcessObjectFieldChanged(null, _condition, "Condition");
        }

        [ProcessObjectValidator("")]
        public Condition Condition
        {
            get { return _condition; }
        }

        public Unit TrueUnit
		{
			get{ return _trueUnit; }
			set{ _trueUnit = value; }
		}

		public Unit FalseUnit
		{
			get{ return _falseUnit; }
			set{ _falseUnit = value; }
		}

        [ProcessNotNullOrEmptyValidator]
        [SameValueOrNotValidator("TrueUnitID", "FalseUnitID", SameValueType.NotSame, false, true)]
        public string TrueUnitID
        {
            get
            {
                // A target that is set but not among OutputUnits reads as null, the same as an
                // unset one, so the validators see it as missing.
                if (this.TrueUnit != null && this.OutputUnits.Contains(this.TrueUnit))
                {
                    return this.TrueUnit.Code;
                }

                return null;
            }
        }

        [ProcessNotNullOrEmptyValidator]
        public string FalseUnitID
        {
            get
            {
                if (this.FalseUnit != null && this.OutputUnits.Contains(this.FalseUnit))
                {
                    return this.FalseUnit.Code;
                }

                return null;
            }
        }

        /// <summary>
        /// Carries a length rule of 2 on output flows, matching the true and false branches.
        /// </summary>
        [ProcessListMustLengthRangValidator(MustLengthType.OutputFlow, 2)]
        new public List<Unit> OutputUnits
        {
            get { return base.OutputUnits; }
        }
	}

	//简单复杂路由，即简单的并发路由（分发、聚合）
	public class ComplexGateway : Gateway
	{
		private ForkRuleHandler _forkRuleHandler = new ForkRuleHandler();//分发规则列表
		private JoinRuleHandler _joinRuleHandler = new JoinRuleHandler();//聚合规则

        public ComplexGateway()
        {
            this.OnProcessObjectFieldChanged(null, _forkRuleHandler, "ForkRuleHandler");
            this.OnProcessObjectFieldChanged(null, _joinRuleHandler, "JoinRuleHandler");
        }
		
		public void AddForkRule(ForkRule forkRule)
		{
			_forkRuleHandler.Rules.Add(forkRule);
		}

        /// <summary>
        /// Pairs MoreOutputUnits with ForkRules under the NullOrNotNull rule; MoreOutputUnits is
        /// null unless there are several outputs.
        /// </summary>
        [SameNullOrNotNullValidator("MoreOutputUnits", "ForkRules", SameNullOrNotNullType.NullOrNotNull, SameNullOrNotNullThen.FormerPropertyNotNullThen, true)]
        public ProcessList<Rule> ForkRules
		{
			get{ return _forkRuleHandler.Rules; }
		}

        public object MoreOutputUnits
        {
            // Typed object so it can return null rather than false: true with two or more output
            // units, otherwise null.
            get
            {
                if (this.OutputUnits.Count > 1)
                {
                    return true;
                }

                return null;
            }
        }

        [ProcessObjectValidator("")]
        public ForkRuleHandler ForkRuleHandler
        {
            get
            {
                return _forkRuleHandler;
            }
        }

		public void AddJoinRule(JoinRule joinRule)
		{
			_joinRuleHandler.Rules.Add(joinRule);
		}

        [SameNullOrNotNullValidator("MoreInputUnits", "JoinRules", SameNullOrNotNullType.NullOrNotNull, SameNullOrNotNullThen.FormerPropertyNotNullThen, true)]
        public ProcessList<Rule> JoinRules
        {
			get{ return _joinRuleHandler.Rules; }
		}

        /// <summary>
        /// Same pattern as MoreOutputUnits, for two or more input units, paired with JoinRules.
        /// </summary>
        public object MoreInputUnits
        {
            get
            {
                if (this.InputUnits.Count > 1)
                {
                    return true;
                }

                return null;
            }
        }

        [ProcessObjectValidator("")]
        public JoinRuleHandler JoinRuleHandler
        {
            get
            {
                return _joinRuleHandler;
            }
        }

        public override void Init()
        {
            // Join rules run before "start" and fork rules before "complete"; both are registered
            // before base.Init runs.
            this.AddInternalListener("start", "before", this.JoinRuleHandler);
            this.AddInternalListener("complete", "before", this.ForkRuleHandler);
            base.Init();
        }
    }

	//排他路由
	public class ExclusiveGateway :Gateway
	{}

	//并发路由
	public class ParallelGateway : ComplexGateway
	{
        public override void Init()
        {
            // Worked case: three input flows build one join rule over all three input units; one
            // input and two outputs build a fork rule over both outputs.
            if (this.Join)
            {
                JoinRule rule = new JoinRule();
                rule.Name = "defaultJorkRule";
                rule.UnitsToFlows(this.InputUnits);
                this.AddJoinRule(rule);
            }
            else
            {
                ForkRule rule = new ForkRule();
                rule.Name = "defaultForkRule";
                rule.UnitsToFlows(this.OutputUnits);
                this.AddForkRule(rule);
            }

            // Must follow the rule setup, because ComplexGateway.Init registers the handlers that
            // hold these rules.
            base.Init();
        }

        /// <summary>
        /// Re-declared without the SameNullOrNotNull attribute, since Init supplies a rule itself.
        /// </summary>
        new public ProcessList<Rule> ForkRules
        {
            get { return base.ForkRules; }
        }

        new public ProcessList<Rule> JoinRules
        {
            get { return base.JoinRules; }
        }
    }
}
