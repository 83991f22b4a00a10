/*
 * Parses process XML with XMLToProcess and writes it back through InitXml and ProcessToXML,
 * checking the object graph that results. LoadASample maps one sample document field by field,
 * including flows, branch references and defaults. Another test covers unknown tags and unknown
 * unit types, which raise VALRELIOProcessException with an error code. The round-trip test builds
 * one process holding each unit, rule and handler kind listed, writes it, reads it into a new
 * Process, and requires the second write to match the first exactly.
 */
using System.Linq;
using System.Xml;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Gatewaies;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Operations;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Tasks;
using Xunit;
using XmlUtils = VALRELIO.Workflow.Process.Parsers.XML.Utils;

namespace VALRELIO.Workflow.Process.Tests
{
    public class XmlTests
    {
        /// <summary>
        /// Each flow lists its source and target by id. F3 has no condition element, and F2 carries
        /// a condition and a priority.
        /// </summary>
        private const string Sample = @"<definitions>
  <process id='P1' version='2'>
    <name value='Leave' />
    <startEvent id='S'><name value='Start' /></startEvent>
    <userTask id='T'>
      <name value='Approve' />
      <uI url='Form' url-name='approve.aspx' />
      <userRule name='managers'><executor value='getManagers()' /></userRule>
      <advanceRule name='approved'>
        <advanceCondition value='ok' />
        <errorMessage value='Approve first.' />
      </advanceRule>
    </userTask>
    <conditionGateway id='G' trueRef='N' falseRef='E'><condition value='days &gt; 3' /></conditionGateway>
    <scriptTask id='N'><script script='notify()' /></scriptTask>
    <endEvent id='E' />
    <sequenceFlow id='F1' sourceRef='S' targetRef='T' />
    <sequenceFlow id='F2' sourceRef='T' targetRef='G' priority='1'><condition value='sent' /></sequenceFlow>
    <sequenceFlow id='F3' sourceRef='G' targetRef='N' />
    <sequenceFlow id='F4' sourceRef='G' targetRef='E' />
    <sequenceFlow id='F5' sourceRef='N' targetRef='E' />
  </process>
</definitions>";

        private static Process Load(string xml)
        {
            Process process = new Process();
            // The XML is read into a Process the caller creates, not into a returned object.
            XmlUtils.XMLToProcess(xml, process);
            return process;
        }

        private static string Write(Process process)
        {
            // ProcessToXML writes into a document prepared by InitXml, and the output is compared
            // as OuterXml.
            XmlDocument document = XmlUtils.InitXml();
            XmlUtils.ProcessToXML(document, process);
            return document.OuterXml;
        }

        [Fact]
        public void LoadASample()
        {
            Process process = Load(Sample);

            // FullCode joins the id and the version attribute with a dot: P1 and 2 give "P1.2".
            Assert.Equal("P1.2", process.FullCode);
            Assert.Equal("Leave", process.Name);
            StartEvent start = Assert.IsType<StartEvent>(process.GetUnitByID("S"));
            Assert.Same(start, process.StartEvent);
            UserTask task = Assert.IsType<UserTask>(process.GetUnitByID("T"));
            Assert.Equal("Approve", task.Name);
            // The form value comes from url-name, not from the url attribute "Form".
            Assert.Equal("approve.aspx", task.UI.URL.Value);
            UserRule userRule = Assert.IsType<UserRule>(Assert.Single(task.UserRules));
            Assert.Equal("managers", userRule.Name);
            Assert.Equal("getManagers()", userRule.ExecutorExpression);
            AdvanceRule advanceRule = Assert.IsType<AdvanceRule>(Assert.Single(task.AdvanceRules));
            Assert.Equal("ok", advanceRule.AdvanceCondition.Value);
            Assert.Equal("Approve first.", advanceRule.ErrorMessages.GetValue());
            ConditionGateway gateway = Assert.IsType<ConditionGateway>(process.GetUnitByID("G"));
            Assert.Equal("days > 3", gateway.Condition.Value);
            ScriptTask script = Assert.IsType<ScriptTask>(process.GetUnitByID("N"));
            Assert.Equal("notify()", script.Script.ScriptString);
            EndEvent end = Assert.IsType<EndEvent>(process.GetUnitByID("E"));

            Assert.Equal(new Unit[] { start }, task.InputUnits);
            // Output units follow the order in which flows appear in the XML: F3 to N before F4 to
            // E.
            Assert.Equal(new Unit[] { script, end }, gateway.OutputUnits);
            // Likewise, E's input units follow F4 and then F5.
            Assert.Equal(new Unit[] { gateway, script }, end.InputUnits);
            Assert.Same(script, gateway.TrueUnit);
            Assert.Same(end, gateway.FalseUnit);
            SequenceFlow f2 = process.GetSequenceFlowByID("F2");
            Assert.Equal("sent", f2.Condition.Value);
            Assert.Equal(1, f2.Priority);
            // F3 has no condition element, yet it reads back with the condition "true".
            Assert.Equal("true", process.GetSequenceFlowByID("F3").Condition.Value);
        }

        [Fact]
        public void UnknownElementsAndAbsentAttributes()
        {
            // A misspelled tag is rejected. The message carries both the UNKNOW_TAG code and the
            // tag name.
            VALRELIOProcessException error = Assert.Throws<VALRELIOProcessException>(
                () => Load("<definitions><process id='P'><userTsk id='T' /></process></definitions>"));
            Assert.Contains(ProcessErrorCode.UNKNOW_TAG, error.Message);
            Assert.Contains("userTsk", error.Message);

            Process process = Load(@"<definitions><process id='P'>
                <userTask id='T'><backRule name='b' /></userTask>
                <conditionGateway id='G' /><conditionActivity id='A' />
              </process></definitions>");
            BackRule back = (BackRule)((UserTask)process.GetUnitByID("T")).BackRules[0];
            // When the attributes are absent, a back rule reads as range "root" with condition
            // "true". Gateways and condition activities also default to the condition "true".
            Assert.Equal("root", back.ToRange);
            Assert.Equal("true", back.BackCondition.Value);
            Assert.Equal("true", ((ConditionGateway)process.GetUnitByID("G")).Condition.Value);
            Assert.Equal("true", ((ConditionActivity)process.GetUnitByID("A")).Condition.Value);

            Process unknown = new Process();
            // A plain Unit is not one of the named kinds, so writing it fails with UNKNOW_TYPE.
            Unit unit = new Unit();
            unit.Code = "U";
            unknown.AddNode(unit);
            error = Assert.Throws<VALRELIOProcessException>(() => Write(unknown));
            Assert.Contains(ProcessErrorCode.UNKNOW_TYPE, error.Message);
        }

        [Fact]
        public void RoundTripOfEveryKind()
        {
            Process process = new Process();
            process.Code = "P1";
            process.Version = 3;
            process.Names.AddObject2("", "All kinds");
            // Each unit is coded "U" plus its index, and flow Fi joins unit i-1 to unit i. The
            // casts below depend on these positions: 1 Catch, 2 Throw, 4 User (U4), 8 Handler, 15
            // Script, 16 Service, 19 SubProcess, 21 and 22 the condition and complex gateways.
            // Reordering the array breaks them.
            Unit[] units =
            {
                new StartEvent(), new CatchEvent(), new ThrowEvent(), new EndEvent(), new UserTask(), new ApprovalTask(),
                new VoteTask(), new FreeTask(), new HandlerTask(), new BusinessRuleTask(), new ICUTask(), new MailTask(),
                new MessageTask(), new ReceiveTask(), new SendTask(), new ScriptTask(), new ServiceTask(), new CallActivity(),
                new ConditionActivity(), new SubProcess(), new TipsActivity(), new ConditionGateway(), new ComplexGateway(),
                new ExclusiveGateway(), new ParallelGateway()
            };
            for (int i = 0; i < units.Length; i++)
            {
                units[i].Code = "U" + i;
                process.AddNode(units[i]);
                if (i > 0)
                {
                    SequenceFlow flow = new SequenceFlow();
                    flow.Code = "F" + i;
                    process.AddNode(flow);
                    flow.Source = units[i - 1];
                    flow.Target = units[i];
                }
            }
            UserTask inner = new UserTask();
            inner.Code = "IN";
            ((SubProcess)units[19]).AddNode(inner);
            ((ThrowEvent)units[2]).Signal.Name = "go";
            ((ThrowEvent)units[2]).Signal.Value = "go";
            ((CatchEvent)units[1]).Signal = "go";
            ((ScriptTask)units[15]).Script.ScriptString = "run()";
            ((ServiceTask)units[16]).Service.ServiceMame = "svc.dll";
            ((ConditionGateway)units[21]).TrueUnit = units[22];
            ((HandlerTask)units[8]).Handler = new MailHandler();

            Rule[] rules =
            {
                new StartRule(), new CallActivityRule(), new NoticeRule(), new BackRule(), new UserRule(), new AdvanceRule(),
                new TransRule(), new CCRule(), new TipsRule(), new TriggerRule(), new VoteRule(), new ApprovalRule(),
                new ForkRule(), new JoinRule()
            };
            Trigger trigger = new Trigger();
            trigger.Action = "submit";
            for (int i = 0; i < rules.Length; i++)
            {
                rules[i].Name = "R" + i;
                trigger.TriggerRules.Add(rules[i]);
            }
            ((BackRule)rules[3]).ToUnits.Add(units[4]);
            ((ForkRule)rules[12]).UnitsToFlows(units.Skip(5).Take(2).ToList());
            Subscriber subscriber = new Subscriber();
            // The subscriber points at U4 by its code.
            subscriber.Ref = "U4";
            StartOperation start = new StartOperation();
            start.ProcessName = "Sub";
            subscriber.Operation = start;
            trigger.Objects.Add(subscriber);
            process.AddTrigger(trigger);

            Listener listener = new Listener();
            listener.Action = "complete";
            Handler[] handlers =
            {
                new AdvanceRuleHandler(), new BackRuleHandler(), new ForkRuleHandler(), new JoinRuleHandler(),
                new NoticeRuleHandler(), new ServiceHandler(), new StartRuleHandler(), new CallActivityRuleHandler(),
                new TipsRuleHandler(), new TipsHandler(), new UserRuleHandler(), new ScriptHandler(), new ApprovalRuleHandler(),
                new VoteRuleHandler(), new TransRuleHandler(), new CCRuleHandler(), new TriggerActionHandler(),
                new TriggerRuleHandler(), new CatchSignalHandler(), new ThrowSignalHandler(), new MessageHandler(),
                new OperationHandler()
            };
            foreach (Handler handler in handlers)
            {
                listener.AddHandler(handler);
            }
            process.AddListener(listener);
            process.Init();

            string xml = Write(process);
            Process copy = new Process();
            XmlUtils.XMLToProcess(xml, copy);

            // Writing the copy must give the same string, so the writer's output has to be stable
            // under a read and a second write.
            Assert.Equal(xml, Write(copy));
            Assert.Equal(units.Select(u => u.GetType()), units.Select(u => copy.GetUnitByID(u.Code).GetType()));
            // Single with the Internal filter requires that the copy has exactly one non-internal
            // listener, the one added here, whatever internal listeners it also holds.
            Assert.Equal(handlers.Select(h => h.GetType()), copy.Listeners.Single(l => !l.Internal).Handlers.Select(h => h.GetType()));
            Assert.Equal(rules.Select(r => r.GetType()), copy.Triggers[0].TriggerRules.Select(r => r.GetType()));
            Assert.IsType<MailHandler>(((HandlerTask)copy.GetUnitByID("U8")).Handler);
            // References are rebuilt as the copy's own objects, found by code, not as the
            // originals.
            Assert.Same(copy.GetUnitByID("U4"), ((BackRule)copy.Triggers[0].TriggerRules[3]).ToUnits.Single());
            Assert.Same(copy.GetUnitByID("U22"), ((ConditionGateway)copy.GetUnitByID("U21")).TrueUnit);
            // The nested task's Process is the root copy, not the SubProcess that contains it.
            Assert.Same(copy, copy.GetUnitByID("IN").Process);
            Subscriber subscriberCopy = (Subscriber)copy.Triggers[0].Objects.Single();
            // The start operation reads back as this literal expression string, with the process
            // name Sub inside it.
            Assert.Equal("start=pc@pv@Sub@''", subscriberCopy.Operation.Expression);
        }
    }
}
