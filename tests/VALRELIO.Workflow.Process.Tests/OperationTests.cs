/*
 * Checks the expression text each process operation builds and the subscribers gathered from a
 * process. An operation left at its defaults shows the placeholders pc, pv, null and '' in its
 * expression, and each field that is set replaces its own placeholder. GetProcessSubscribers
 * collects the subscribers of the process, of its nodes and of their triggers, and when the
 * process has orgs it repeats each subscriber once per org.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Operations;
using VALRELIO.Workflow.Process.Tasks;
using Xunit;

namespace VALRELIO.Workflow.Process.Tests
{
    public class OperationTests
    {
        [Fact]
        public void Expressions()
        {
            // Thirteen operations with their default expressions and names; both abort types give
            // the same text, and the script operation has no expression until Expression2 is set.
            ProcessOperation[] operations =
            {
                new AbortOperation(), new AbortOperation2(), new AdvanceOperation(), new BackOperation(), new DeleteOperation(),
                new PauseOperation(), new PlayOperation(), new RefreshOperation(), new ScriptOperation(), new SignalOperation(),
                new StartOperation(), new StartAndAdvanceOperation(), new TransOperation()
            };
            Assert.Equal(new string[]
            {
                "abort=pc@null@''", "abort=pc@null@''", "advance=pc@null@uc@''", "back=pc@null@uc@''", "delete=pc@null@''",
                "pause=pc@null@''", "play=pc@null@''", "refresh=pc@null@''", null, "signal=pc@null@''",
                "start=pc@pv@''@''", "startProcessAndAdvance=pc@pv@''@''", "trans=pc@null@uc@''"
            }, operations.Select(o => o.Expression));
            Assert.Equal(new string[]
            {
                "abort", "abort", "advance", "back", "delete", "pause", "play", "refresh", "script", "signal",
                "start", "startProcessAndAdvance", "trans"
            }, operations.Select(o => o.Name));

            // Code and data fill their places, but the pause expression keeps null where a version
            // would go, so ProcessVersion 2 does not appear.
            PauseOperation pause = new PauseOperation();
            pause.ProcessCode = "P1";
            pause.ProcessVersion = "2";
            pause.Data = "d";
            Assert.Equal("pause=P1@null@d", pause.Expression);
            // The back expression adds the unit code after null; Result no does not appear, and
            // the expression still ends with ''.
            BackOperation back = new BackOperation();
            back.ProcessCode = "P1";
            back.UnitCode = "U2";
            back.Result = "no";
            Assert.Equal("back=P1@null@U2@''", back.Expression);
            // Start is the one operation shown whose expression carries the version and the
            // process name: P1@2@Leave@d.
            StartOperation start = new StartOperation();
            start.ProcessCode = "P1";
            start.ProcessVersion = "2";
            start.ProcessName = "Leave";
            start.Data = "d";
            Assert.Equal("start=P1@2@Leave@d", start.Expression);
            // Setting Name puts Leave in the process-name place, while the name seen through
            // ProcessOperation stays startProcessAndAdvance.
            StartAndAdvanceOperation startAndAdvance = new StartAndAdvanceOperation();
            startAndAdvance.Name = "Leave";
            Assert.Equal("startProcessAndAdvance=pc@pv@Leave@''", startAndAdvance.Expression);
            Assert.Equal("startProcessAndAdvance", ((ProcessOperation)startAndAdvance).Name);
            ScriptOperation script = new ScriptOperation();
            // A script operation's expression is whatever Expression2 holds.
            script.Expression2 = "notify(pc)";
            Assert.Equal("notify(pc)", script.Expression);
        }

        /// <summary>
        /// Builds a subscriber to an action of the process named by reference, running operation
        /// when it fires.
        /// </summary>
        private static Subscriber NewSubscriber(string reference, string action, ProcessOperation operation)
        {
            Subscriber subscriber = new Subscriber();
            subscriber.Ref = reference;
            subscriber.Action = action;
            subscriber.Operation = operation;
            return subscriber;
        }

        /// <summary>
        /// Joins the fields of one gathered subscriber with | so that a whole subscriber compares
        /// as one string.
        /// </summary>
        private static string Show(WorkflowSubscriber s)
        {
            return string.Join("|", s.Event, s.Condition, s.ProcessFullCode, s.Org, s.UnitCode, s.Script, s.Trigger);
        }

        [Fact]
        public void ProcessSubscribers()
        {
            Process process = new Process();
            process.Code = "P1";
            // Version 2 makes each subscriber's process full code P1.2.
            process.Version = 2;
            Subscriber onProcess = NewSubscriber("P0", "finish", new PlayOperation());
            onProcess.Condition.Value = "ok";
            process.AddSubscriber(onProcess);
            process.AddSubscriber(NewSubscriber("P0", "pause", null));
            UserTask task = new UserTask();
            task.Code = "T";
            process.AddNode(task);
            StartAndAdvanceOperation startAndAdvance = new StartAndAdvanceOperation();
            startAndAdvance.ProcessCode = "P2";
            task.AddSubscriber(NewSubscriber("P2", "start", startAndAdvance));
            UserTask held = new UserTask();
            held.Code = "H";
            process.AddNode(held);
            held.AddSubscriber(NewSubscriber("P3", "abort", new AbortOperation()));
            Trigger trigger = new Trigger();
            trigger.Objects.Add(NewSubscriber("P4", "back", new SignalOperation()));
            held.AddTrigger(trigger);

            // Each line is event, condition, full code, org, unit, script and trigger. The pause
            // subscriber without an operation is left out; the finish action becomes advance with
            // condition ok, start becomes startProcess, a condition that is not set reads true,
            // and a task's subscriber carries its code as unit. For H, only the trigger's
            // subscriber appears, not its own abort subscriber.
            string[] expected =
            {
                "P0@advance|ok|P1.2|||play=pc@null@''|play",
                "P2@startProcess|true|P1.2||T|startProcessAndAdvance=P2@pv@''@''|startProcessAndAdvance",
                "P4@back|true|P1.2||H|signal=pc@null@''|signal",
            };
            Assert.Equal(expected, WorkflowSubscriber.GetProcessSubscribers(process).Select(Show));
            // While the process has no orgs, passing true gives the same list.
            Assert.Equal(expected, WorkflowSubscriber.GetProcessSubscribers(process, true).Select(Show));

            Executor org = new Executor();
            org.Value = "O1";
            process.AddOrg(org);
            org = new Executor();
            org.Value = "O2";
            process.AddOrg(org);
            List<WorkflowSubscriber> byOrg = WorkflowSubscriber.GetProcessSubscribers(process, true);
            // With two orgs, each subscriber appears twice in a row, once for O1 and once for O2;
            // with the org removed, each pair matches its expected line.
            Assert.Equal(new[] { "O1", "O2", "O1", "O2", "O1", "O2" }, byOrg.Select(s => s.Org));
            Assert.Equal(expected.SelectMany(e => new[] { e, e }), byOrg.Select(s => Show(s).Replace("|O1|", "||").Replace("|O2|", "||")));
        }
    }
}
