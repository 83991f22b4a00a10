/*
 * Builds small process graphs in code and checks how nodes are found, linked, walked, named and
 * set up. The two helpers add nodes and flows to a container, and each test asserts on lookups,
 * input and output units, traversal orders, object paths, and the default rules and listeners that
 * Init adds. A flow links two units only through its Source and Target, so Flow sets both after
 * the flow is already in the container.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Workflow.Common.Actions;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Validators;
using Xunit;

namespace VALRELIO.Workflow.Process.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Creates a node of type T, gives it its code and adds it to the container; that code is
        /// the ID that lookups such as GetUnitByID later match.
        /// </summary>
        private static T Add<T>(NodeContainer container, string code) where T : Node, new()
        {
            T node = new T();
            node.Code = code;
            container.AddNode(node);
            return node;
        }

        /// <summary>
        /// Adds the flow first and then sets its ends; the tests expect setting Source and Target
        /// to fill the OutputUnits of the source and the InputUnits of the target.
        /// </summary>
        private static SequenceFlow Flow(NodeContainer container, string code, Unit source, Unit target)
        {
            SequenceFlow flow = Add<SequenceFlow>(container, code);
            flow.Source = source;
            flow.Target = target;
            return flow;
        }

        [Fact]
        public void BuildAndQueryAProcess()
        {
            // S -> A, S -> B, A -> J, B -> J, J -> E, and a sub-process holding IN.
            Process process = new Process();
            process.Code = "P1";
            StartEvent s = Add<StartEvent>(process, "S");
            UserTask a = Add<UserTask>(process, "A");
            UserTask b = Add<UserTask>(process, "B");
            UserTask j = Add<UserTask>(process, "J");
            EndEvent e = Add<EndEvent>(process, "E");
            SubProcess sub = Add<SubProcess>(process, "SP");
            UserTask inner = new UserTask();
            inner.Code = "IN";
            sub.AddNode(inner);
            Flow(process, "F1", s, a);
            Flow(process, "F2", s, b);
            Flow(process, "F3", a, j);
            Flow(process, "F4", b, j);
            Flow(process, "F5", j, e);

            // A lookup on the process reaches IN inside the sub-process, but TryGetUnitByID with
            // false does not; a node's code is not found as a transition.
            Assert.Same(inner, process.GetUnitByID("IN"));
            Assert.Null(process.TryGetUnitByID("IN", false));
            Assert.Same(a, process.GetUnitByID("A"));
            Assert.Null(process.TryGetTransitionByID("A"));
            Assert.Equal(new Unit[] { s }, a.InputUnits);
            Assert.Equal(new Unit[] { a, b }, s.OutputUnits);
            Assert.Same(process.GetSequenceFlowByID("F3"), j.GetInputFlowByFromUnit(a));

            // Walking back from E lists the passed units as J, A, B, S; walking forward from S up
            // to J gives S, A, B, J; and J's fork unit is S, where its two branches split.
            List<Unit> passed = new List<Unit>();
            e.GetPassedUnits(null, passed);
            Assert.Equal(new Unit[] { j, a, b, s }, passed);
            List<Unit> follow = new List<Unit>();
            s.GetFollowUnits(j, follow, true);
            Assert.Equal(new Unit[] { s, a, b, j }, follow);
            Assert.Same(s, j.GetForkUnit());

            // The process finds a catcher of signal go only while nothing flows into it; once F6
            // leads from E to it, the process lists none and E lists it instead.
            CatchEvent catcher = Add<CatchEvent>(process, "C");
            catcher.Signal = "go";
            List<Node> catchers = new List<Node>();
            process.GetCatchers("go", catchers);
            Assert.Equal(new Node[] { catcher }, catchers);
            Flow(process, "F6", e, catcher);
            catchers.Clear();
            process.GetCatchers("go", catchers);
            Assert.Empty(catchers);
            e.GetCatchers("go", catchers);
            Assert.Equal(new Node[] { catcher }, catchers);

            // FullCode joins the process code and a node code with a dot, so the process alone
            // gives P1.0 and a node inside the sub-process still takes P1.
            Assert.Equal("P1.0", process.FullCode);
            Assert.Equal("P1.A", a.FullCode);
            Assert.Equal("P1.IN", inner.FullCode);

            // A missing ID raises an exception whose message holds the PROCESS prefix, the
            // NOT_FOUND_UNIT code and the ID; S has no fork unit and also raises.
            VALRELIOProcessException error = Assert.Throws<VALRELIOProcessException>(() => process.GetUnitByID("X"));
            Assert.Contains("PROCESS", error.Message);
            Assert.Contains(ProcessErrorCode.NOT_FOUND_UNIT, error.Message);
            Assert.Contains("X", error.Message);
            Assert.Throws<VALRELIOProcessException>(() => s.GetForkUnit());

            // Two parallel flows: the units stay linked while one of them is left.
            SequenceFlow twin = Flow(process, "F7", j, e);
            // F5 and F7 both lead from J to E, so clearing either end of F7 keeps E among J's
            // outputs, and E lists J as an input just once.
            twin.Target = null;
            Assert.NotEqual(-1, j.OutputUnits.IndexOf(e));
            twin.Target = e;
            twin.Source = null;
            Assert.NotEqual(-1, j.OutputUnits.IndexOf(e));
            Assert.Equal(1, e.InputUnits.Count(u => u == j));
            // F8 and F9 both lead from B to A; clearing F8's source still leaves B as an input of
            // A through F9.
            SequenceFlow back = Add<SequenceFlow>(process, "F8");
            back.Target = a;
            back.Source = b;
            SequenceFlow back2 = Add<SequenceFlow>(process, "F9");
            back2.Target = a;
            back2.Source = b;
            back.Source = null;
            Assert.NotEqual(-1, a.InputUnits.IndexOf(b));

            // The test expects a service name of this form to mark the service as a web service.
            Service service = new Service();
            service.ServiceMame = "https://host/api";
            Assert.True(service.WebService);
        }

        [Fact]
        public void InitAddsInternalListenersAndDefaultRules()
        {
            Process process = new Process();
            process.Code = "P1";
            UserTask task = Add<UserTask>(process, "T");

            // Init gives the process exactly one start rule, marks each listener it adds as
            // internal, and the init listener runs the start rule handler after the action.
            process.Init();

            Assert.Equal("defaultStartRule", Assert.Single(process.StartRules).Name);
            Assert.All(process.Listeners, l => Assert.True(l.Internal));
            Listener init = process.Listeners.First(l => l.Action == "init" && l.Handlers.Contains(process.StartRuleHandler));
            Assert.Equal("after", init.When);

            // Each user task gets one default back, advance and user rule; the user rule picks
            // executors by the getDefTaskExecutors() expression, and listeners call the advance
            // rule handler before complete and the trans rule handler on trans.
            Assert.Equal("defaultBackRule", Assert.Single(task.BackRules).Name);
            Assert.Equal("defaultAdvanceRule", Assert.Single(task.AdvanceRules).Name);
            UserRule userRule = (UserRule)Assert.Single(task.UserRules);
            Assert.Equal("defaultUserRule", userRule.Name);
            Assert.Equal("getDefTaskExecutors()", userRule.ExecutorExpression);
            Assert.Contains(task.Listeners, l => l.Action == "complete" && l.When == "before" && l.Handlers.Contains(task.AdvanceRuleHandler));
            Assert.Contains(task.Listeners, l => l.Action == "trans" && l.Handlers.Contains(task.TransRuleHandler));
            // The handlers a listener refers to stay owned by their task.
            Assert.Same(task, task.AdvanceRuleHandler.Owner);
        }

        [Fact]
        public void ObjectPathsOfARuleInAUserTask()
        {
            Process process = new Process();
            process.Code = "P1";
            UserTask task = Add<UserTask>(process, "T");
            UserRule rule = new UserRule();
            rule.Name = "r1";
            task.UserRules.Add(rule);

            // The process is the root and adds an empty member name, so the object path starts
            // with the separator: "" + "/" + Nodes["T"], then the handler and the rule's list
            // index.
            Assert.Equal("/Nodes[\"T\"]/UserRuleHandler/Rules[0]", rule.ObjectPath);
            // The process and the handler add no caption of their own.
            Assert.Equal("Nodes[\"T\"]/Rules[0]", rule.ObjectPathName);
            Assert.Equal("Nodes[\"T\"]/Rules[0]/Calendar", rule.Calendar.ObjectPathName);
            Assert.Equal("P1.T", ((Node)rule.Owner.Owner).FullCode);
            // Asking for a member the rule does not have gives an empty readable name.
            Assert.Equal("", ProcessValidation.GetObjectPathName(rule, "Missing"));
        }

        [Fact]
        public void ReplacingAChildUnlinksTheOldOne()
        {
            HandlerTask task = new HandlerTask();
            ScriptHandler first = new ScriptHandler();
            ScriptHandler second = new ScriptHandler();
            // Setting Handler links the handler to the task under the member name Handler.
            task.Handler = first;
            Assert.Same(task, first.Owner);
            Assert.Equal("Handler", first.MemberName);

            task.Handler = second;

            // Replacing the handler clears the old one's owner and member name, through
            // OnProcessObjectFieldChanged.
            Assert.Null(first.Owner);
            Assert.Null(first.MemberName);
            Assert.Same(task, second.Owner);
            Assert.Equal("Handler", second.MemberName);

            UserRule rule = new UserRule();
            ProcessList<Operate> operates = new ProcessList<Operate>();
            rule.Operates = operates;
            operates.Add(new Operate());
            // The rule has no owner, so its path is empty and the list's first item becomes
            // /Operates[0].
            Assert.Equal("/Operates[0]", operates[0].ObjectPath);

            VoteRule voteRule = new VoteRule();
            Vote vote = new Vote();
            // A vote is linked to its rule the same way a handler is linked to its task.
            voteRule.Vote = vote;
            Assert.Same(voteRule, vote.Owner);
            Assert.Equal("Vote", vote.MemberName);
        }
    }
}
