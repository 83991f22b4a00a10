/*
 * Builds a small valid process with a start event S, a user task T and an end event E, changes it,
 * and runs ProcessValidation.Validate on it. Each result is flattened to "key | caption | message"
 * so one string comparison checks the result key, its caption and its message. The one-argument
 * Faults always starts from a fresh Small(), so no test sees another's changes. Add looks up its
 * from and to units by code, so those units must be added before the unit that links to them. Most
 * tests compare results in the order the validator returns them; ValidateAWholeProcess sorts them
 * first.
 */
using System;
using System.Linq;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Gatewaies;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Validators;
using Xunit;

namespace VALRELIO.Workflow.Process.Tests
{
    public class ValidationTests
    {
        /// <summary>
        /// S -> T -> E: a start event, a user task with a form and an end event, after Init.
        /// </summary>
        private static Process Small(string taskCode = "T")
        {
            // The tests later index UserRules[0] and AdvanceRules[0] on T, so they rely on the
            // Init call at the end having created those rules.
            Process process = new Process();
            process.Code = "P1";
            process.Names.AddObject2("", "Leave");
            StartEvent start = Add<StartEvent>(process, "S", null, null);
            // E is linked from taskCode rather than "T", so Small("") still wires S to the
            // empty-coded task to E.
            UserTask task = Add<UserTask>(process, taskCode, "S", null);
            task.UI.URL.Value = "approve.html";
            Add<EndEvent>(process, "E", taskCode, null);
            process.StartEvent = start;
            process.Init();
            return process;
        }

        /// <summary>
        /// Adds a named unit, with a flow from the unit coded from and one to the unit coded to.
        /// </summary>
        private static T Add<T>(Process process, string code, string from, string to) where T : Unit, new()
        {
            T unit = new T();
            unit.Code = code;
            unit.Names.AddObject2("", code + " unit");
            process.AddNode(unit);
            // GetUnitByID resolves by code, so passing a code that is not yet added gives Flow a
            // unit that is not in the process.
            if (from != null) Flow(process, process.GetUnitByID(from), unit);
            if (to != null) Flow(process, unit, process.GetUnitByID(to));
            return unit;
        }

        /// <summary>
        /// Wires source to target with a new sequence flow whose code is built from both unit
        /// codes.
        /// </summary>
        private static void Flow(Process process, Unit source, Unit target)
        {
            SequenceFlow flow = new SequenceFlow();
            // The flow code is source code, ">", target code, with "+" appended until it is
            // unique. For example, a second S-to-T flow becomes "S>T+", and a third becomes
            // "S>T++".
            flow.Code = source.Code + ">" + target.Code;
            while (process.Nodes.ContainsKey(flow.Code)) flow.Code += "+";
            process.AddNode(flow);
            flow.Source = source;
            flow.Target = target;
        }

        private static UserTask Task(Process process)
        {
            // Assumes the user task is coded "T", which holds for Small() with its default
            // argument.
            return (UserTask)process.GetUnitByID("T");
        }

        /// <summary>
        /// The change runs before validation. The key and the caption can differ, for example
        /// "TrueUnitID" against "True branch", which is why both appear in the string.
        /// </summary>
        private static string[] Faults(Process process, Action<Process> change = null)
        {
            if (change != null) change(process);
            return ProcessValidation.Validate(process).Results
                .Select(r => r.ValidationUri.Key + " | " + r.ValidationUri.Caption + " | " + r.Message).ToArray();
        }

        private static string[] Faults(Action<Process> change)
        {
            return Faults(Small(), change);
        }

        /// <summary>
        /// A user task U with a form, from the unit coded from to E, with its default rules.
        /// </summary>
        private static void NewTask(Process process, string from)
        {
            UserTask task = Add<UserTask>(process, "U", from, "E");
            task.UI.URL.Value = "u.html";
            // Init is called on the new task itself because Small's process-level Init has already
            // run.
            task.Init();
        }

        private static Property NewProperty(string id, string name)
        {
            Property property = new Property();
            property.ID = id;
            property.Name = name;
            property.Type = "string";
            property.Value = "1";
            return property;
        }

        [Fact]
        public void ValidateAWholeProcess()
        {
            // The unchanged sample has no faults, so each later assertion shows only the faults
            // its own change causes.
            Assert.Empty(Faults(Small()));

            Process process = Small();
            Task(process).UserRules[0].Name = "";
            process.GetSequenceFlowByID("S>T").Condition.Value = "";
            Task(process).AddProperty(NewProperty("a", "A"));
            Task(process).AddProperty(NewProperty("a", "B"));
            // S2 takes T as both its source and its target. This gives a second start event at the
            // top level and also gives it an incoming flow, so two separate faults appear.
            Add<StartEvent>(process, "S2", "T", "T");
            process.AddProperty(NewProperty("b", "B"));
            // Property ID b is set on the process and also on S, which triggers the clash between
            // a unit property and a process property.
            process.GetUnitByID("S").AddProperty(NewProperty("b", "C"));
            ((StartEvent)process.GetUnitByID("S")).Signal = "nosuch";
            // C has no incoming flow and no signal, so the paired null rule on Signal fails.
            Add<CatchEvent>(process, "C", null, "E");
            ConditionGateway gateway = Add<ConditionGateway>(process, "G", "T", "E");
            Flow(process, gateway, Task(process));
            // G has two outgoing flows, to E and back to T, so only the equal-branches rule fails.
            gateway.TrueUnit = gateway.FalseUnit = process.GetUnitByID("E");
            Task(process).UI.URL.Value = null;
            process.StartEvent = null;
            ((AdvanceRule)Task(process).AdvanceRules[0]).AdvanceCondition.Value = "days > 3";
            // E is removed last, after the flows into it were made. The expected list has no fault
            // for those dangling flows.
            process.RemoveNode(process.GetUnitByID("E"));

            // The results come from many validators, so they are sorted ordinally to make the
            // expected order fixed. For example, "EndEventCount" comes before "Nodes" and
            // "StartEvent" comes last.
            Assert.Equal(new string[]
            {
                "EndEventCount | EndEventCount | The process has no end event.",
                "Nodes | Nodes | There is more than one start event at this level.",
                "Nodes[\"C\"]/Signal | Nodes[\"C\"]/Signal | When Incoming flows is empty, Signal must be set.",
                "Nodes[\"G\"]/TrueUnitID | Nodes[\"G\"]/True branch | True branch and False branch must not be the same.",
                "Nodes[\"S\"]/Properties[0] | Nodes[\"S\"]/Properties[0] | Property b has the ID of a process property.",
                "Nodes[\"S\"]/Signal | Signal/nosuch | The signal is not defined in the process.",
                "Nodes[\"S2\"]/InputUnits | Nodes[\"S2\"]/InputUnits | S2 unit must have no incoming flow.",
                "Nodes[\"S>T\"]/Condition/Value | Nodes[\"S>T\"]/Condition/Value | The value must not be empty.",
                "Nodes[\"T\"]/AdvanceRuleHandler/Rules[0]/ErrorMessages | Nodes[\"T\"]/Rules[0]/ErrorMessages | The advance condition has no error message.",
                "Nodes[\"T\"]/Properties[1] | Nodes[\"T\"]/Properties[1] | ID repeats the value of item 1.",
                "Nodes[\"T\"]/UI | Nodes[\"T\"]/UI | The value must not be empty.",
                "Nodes[\"T\"]/UserRuleHandler/Rules[0]/Name | Nodes[\"T\"]/Rules[0]/Name | The value must not be empty.",
                "StartEvent | StartEvent | The process has no start event.",
            }, Faults(process).OrderBy(f => f, StringComparer.Ordinal));
        }
        [Fact]
        public void NotNullOrEmpty()
        {
            // With the task coded "", the only fault with "/Code" in it is the one for the empty
            // code. Other faults this causes are filtered out.
            Assert.Equal(new[] { "Nodes[\"\"]/Code | Nodes[\"\"]/Code | The value must not be empty." }, Faults(Small("")).Where(f => f.Contains("/Code")));
            // An empty user-rule list is reported on the list itself (Rules), not on one of its
            // items.
            Assert.Equal(new[] { "Nodes[\"T\"]/UserRuleHandler/Rules | Nodes[\"T\"]/Rules | The value must not be empty." },
                Faults(p => Task(p).UserRules.Clear()));

            // With these constructor arguments, null passes and a non-empty string fails.
            Assert.True(new ProcessNotNullOrEmptyValidator(false, true).Validate(null).IsValid);
            Assert.False(new ProcessNotNullOrEmptyValidator(false, true).Validate("x").IsValid);
            ProcessList<Property> properties = new ProcessList<Property>();
            properties.Add(new Property());
            // A single property whose ID is unset fails the all-items ID check. Passing the extra
            // true argument makes the same list pass.
            Assert.False(new ProcessNotNullInAllValidator(new[] { "ID" }).Validate(properties).IsValid);
            Assert.True(new ProcessNotNullInAllValidator(new[] { "ID" }, true).Validate(properties).IsValid);
        }

        [Fact]
        public void ListDictionaryAndObjectRecursion()
        {
            TaskAttribute attribute = new TaskAttribute();
            attribute.ID = "a";
            attribute.Lang = "";
            // Start rules hang off the process itself, so this key has no Nodes prefix. The
            // caption shows "Instance attributes" where the key shows PIAttributes.
            Assert.Equal(new[]
            {
                "StartRuleHandler/Rules[0]/PIAttributes[\"a\"]/Value | Rules[0]/Instance attributes[\"a\"]/Value | The value must not be empty.",
                "Nodes[\"X\"]/Handler/Signal/Name | Nodes[\"X\"]/Signal/Name | The value must not be empty.",
            }, Faults(p =>
            {
                ((StartRule)p.StartRules[0]).AddPIAttribute(attribute);
                // X's signal has a value but no name, so the name check fails.
                Add<ThrowEvent>(p, "X", "T", null).Signal.Value = "x";
            }));
            // The same attribute object is reused; once it has a value, adding it to a fresh
            // process gives no fault.
            attribute.Value = "1";
            Assert.Empty(Faults(p => ((StartRule)p.StartRules[0]).AddPIAttribute(attribute)));

            // A null on a dotted path is the value checked, not a restart from the root.
            Process process = Small();
            process.StartEvent = null;
            Assert.False(new ObjectProcessValidator("StartEvent.Code", typeof(ProcessNotNullOrEmptyValidator), null).Validate(process).IsValid);
            // Passing the task as both object arguments yields a key equal to the task's own
            // ObjectPath.
            Assert.Equal(Task(process).ObjectPath, new ProcessValidationResultKeyCreator().CreateKey(Task(process), null, Task(process), null).Key);
            ProcessDictionary<string, TaskAttribute> attributes = new ProcessDictionary<string, TaskAttribute>();
            attributes["a"] = attribute;
            // Storing the attribute under "a" sets its MemberName to the indexer form ["a"]. A
            // collection with no parent has an empty ObjectPathName.
            Assert.Equal("[\"a\"]", attribute.MemberName);
            Assert.Equal("", attributes.ObjectPathName);
            Assert.Equal("", new ProcessList<Property>().ObjectPathName);
            ProcessList<Property> properties = new ProcessList<Property>();
            properties.Add(NewProperty("a", "A"));
            // The validator is given a member name the Property items do not have, and it reports
            // invalid.
            Assert.False(new ProcessListExistBoolValidator("Missing", true).Validate(properties).IsValid);
        }

        [Fact]
        public void RepeatsInLists()
        {
            // Only the later duplicate is flagged. Index 2 repeats index 0, and the message
            // numbers items from 1, so index 0 is called "item 1".
            Assert.Equal(new[] { "Nodes[\"T\"]/Properties[2] | Nodes[\"T\"]/Properties[2] | ID repeats the value of item 1." }, Faults(p =>
            {
                Task(p).AddProperty(NewProperty("a", "A"));
                Task(p).AddProperty(NewProperty("b", "B"));
                Task(p).AddProperty(NewProperty("a", "C"));
            }));
            // A second S-to-T flow, coded "S>T+", triggers both the outgoing-duplicate rule on S
            // and the incoming-duplicate rule on T.
            Assert.Equal(new[]
            {
                "Nodes[\"S\"]/OutputFlows | Nodes[\"S\"]/OutputFlows | Two outgoing flows lead to the same unit.",
                "Nodes[\"T\"]/InputFlows | Nodes[\"T\"]/InputFlows | Two incoming flows come from the same unit.",
            }, Faults(p => Flow(p, p.GetUnitByID("S"), Task(p))));
            // U goes from S to E, so S's two outgoing flows have different targets and no
            // duplicate is reported.
            Assert.Empty(Faults(p => NewTask(p, "S")));

            Process process = Small();
            Task(process).AddProperty(NewProperty("a", "A"));
            Task(process).AddProperty(NewProperty("a", "B"));
            // The validator takes any enumerable. One duplicated pair gives exactly one result.
            Assert.Single(new ProcessListRepeatValidator("ID").Validate(Task(process).Properties.Select(x => x)).Results);
            Assert.True(new ProcessListUnitRepeatValidator(true).Validate(null).IsValid);
        }

        [Fact]
        public void StartEventRepeats()
        {
            // The second start event has no incoming flow, yet it is still reported once, at the
            // Nodes level.
            Assert.Equal(new[] { "Nodes | Nodes | There is more than one start event at this level." }, Faults(p => Add<StartEvent>(p, "S2", null, "T")));
            // The test never defines "pause", yet a catch event waiting on it passes.
            // SignalNotInList likewise accepts "pause" and rejects only "later".
            Assert.Empty(Faults(p => Add<CatchEvent>(p, "C", null, "T").Signal = "pause"));
        }

        [Fact]
        public void LengthRangesOfInputAndOutputUnits()
        {
            Assert.Equal(new[]
            {
                "Nodes[\"S\"]/InputUnits | Nodes[\"S\"]/InputUnits | S unit must have no incoming flow.",
                "Nodes[\"E\"]/OutputUnits | Nodes[\"E\"]/OutputUnits | E unit must have no outgoing flow.",
                "Nodes[\"G\"]/OutputUnits | Nodes[\"G\"]/OutputUnits | G unit must have exactly 2 outgoing flows.",
            }, Faults(p =>
            {
                // A flow from E to S breaks two rules at once: S may have no incoming flow and E
                // may have no outgoing flow.
                Flow(p, p.GetUnitByID("E"), p.GetUnitByID("S"));
                Add<ConditionGateway>(p, "G", "T", "E");
            }).Where(f => !f.Contains("UnitID")));
            Assert.Equal(new[] { "Nodes[\"U\"]/InputUnits | Nodes[\"U\"]/InputUnits | U unit has no incoming flow." },
                Faults(p => NewTask(p, null)));
            Assert.Empty(Faults(p =>
            {
                ConditionGateway gateway = Add<ConditionGateway>(p, "G", "T", "E");
                // The loop back to T gives G its second outgoing flow. No rule objects to the
                // cycle T to G to T.
                Flow(p, gateway, Task(p));
                gateway.TrueUnit = p.GetUnitByID("E");
                // Distinct branches that both are G's targets pass the gateway checks.
                gateway.FalseUnit = Task(p);
            }));
        }

        [Fact]
        public void PropertyAndSignalRepeats()
        {
            Assert.Equal(new[]
            {
                "Nodes[\"X\"]/Handler/Signal/Name | Nodes[\"X\"]/Signal/暂停 | The signal name is already used by 暂停.",
                "Nodes[\"E\"]/Properties[0] | Nodes[\"E\"]/Properties[0] | Property p has the ID of a process property.",
                "Properties[1] | Properties[1] | ID repeats the value of item 1.",
            }, Faults(p =>
            {
                p.AddProperty(NewProperty("p", "P"));
                // The process gets a duplicate property ID p, and E gets p too. This gives one
                // list-repeat fault and one clash with a process property.
                p.AddProperty(NewProperty("p", "R"));
                p.GetUnitByID("E").AddProperty(NewProperty("p", "Q"));
                Signal signal = Add<ThrowEvent>(p, "X", "T", null).Signal;
                // The expected message says this signal name is already used, even though the
                // value "stop" is new. The case below shows a fresh name with an equal value
                // passing.
                signal.Name = "暂停";
                signal.Value = "stop";
            }));
            Assert.Empty(Faults(p =>
            {
                p.AddProperty(NewProperty("p", "P"));
                p.GetUnitByID("E").AddProperty(NewProperty("q", "Q"));
                Signal signal = Add<ThrowEvent>(p, "X", "T", null).Signal;
                signal.Name = "notify";
                signal.Value = "notify";
            }));
        }

        [Fact]
        public void SignalNotInList()
        {
            // The Signal string is split on ";". Here "pause" passes and only "later" is reported,
            // with the name in the caption.
            Assert.Equal(new[] { "Nodes[\"S\"]/Signal | Signal/later | The signal is not defined in the process." },
                Faults(p => ((StartEvent)p.GetUnitByID("S")).Signal = "pause;later"));
            Assert.Empty(Faults(p =>
            {
                Signal signal = Add<ThrowEvent>(p, "X", "T", null).Signal;
                signal.Name = "notify";
                signal.Value = "notify";
                // A signal thrown by X in the same process counts as defined, so C may catch
                // "notify".
                Add<CatchEvent>(p, "C", null, "E").Signal = "notify";
            }));
        }

        [Fact]
        public void SameNullOrNotNull()
        {
            NoticeRule notice = new NoticeRule();
            notice.Name = "n";
            // When is set but no executor range is added, which fails the rule that ties the two
            // together.
            notice.When = "finish";
            Assert.Equal(new[]
            {
                "Nodes[\"T\"]/NoticeRuleHandler/Rules[0]/ExecutorRanges | Nodes[\"T\"]/Rules[0]/Executor ranges | When Notify when is set, Executor ranges must be set too.",
                "Nodes[\"C\"]/Signal | Nodes[\"C\"]/Signal | When Incoming flows is empty, Signal must be set.",
                "Nodes[\"G\"]/ForkRules | Nodes[\"G\"]/Fork rules | When More than one outgoing flow is set, Fork rules must be set too.",
            }, Faults(p =>
            {
                Task(p).NoticeRules.Add(notice);
                Add<CatchEvent>(p, "C", null, "E");
                // The complex gateway has two outgoing flows, to E and back to T, and no fork
                // rules, so the paired rule fails.
                Flow(p, Add<ComplexGateway>(p, "G", "T", "E"), Task(p));
            }));
            Assert.Empty(Faults(p =>
            {
                Executor range = new Executor();
                range.Value = "getDept()";
                // The same NoticeRule instance is reused after the first Faults call has finished.
                // It now gets a range, C gets an incoming flow, and G keeps a single outgoing
                // flow, so every paired rule holds.
                notice.AddExecutorRange(range);
                Task(p).NoticeRules.Add(notice);
                Add<CatchEvent>(p, "C", "T", "E");
                Add<ComplexGateway>(p, "G", "T", "E");
            }));
        }

        [Fact]
        public void SameValueOrNot()
        {
            Assert.Equal(new[]
            {
                "Nodes[\"G\"]/TrueUnitID | Nodes[\"G\"]/True branch | True branch and False branch must not be the same.",
                "Nodes[\"T>T\"]/SourceID | Nodes[\"T>T\"]/Source | Source and Target must not be the same.",
            }, Faults(p =>
            {
                ConditionGateway gateway = Add<ConditionGateway>(p, "G", "T", "E");
                Flow(p, gateway, Task(p));
                gateway.TrueUnit = gateway.FalseUnit = p.GetUnitByID("E");
                // A T-to-T flow is reported on its SourceID key, with the caption "Source".
                Flow(p, Task(p), Task(p));
            }));
        }

        [Fact]
        public void UIUrl()
        {
            Assert.Equal(new[] { "Nodes[\"T\"]/UI | Nodes[\"T\"]/UI | The value must not be empty." }, Faults(p => Task(p).UI.URL.Value = ""));
            Assert.Empty(Faults(p =>
            {
                Task(p).UI.URL.Value = "";
                // A process-level form address makes up for the task's empty one.
                p.UI.URL.Value = "process.html";
            }));

            // A task in a range takes the address of the nearest range that has one.
            Process process = Small();
            SubProcess outer = Add<SubProcess>(process, "SP", "T", "E");
            SubProcess inner = new SubProcess();
            inner.Code = "SP2";
            outer.AddNode(inner);
            UserTask task = new UserTask();
            task.Code = "IN";
            inner.AddNode(task);
            // IN sits inside SP2, which has no address of its own. Only the outer range SP has
            // one, and the assertion expects no UI fault.
            outer.Range.UI.URL.Value = "range.html";
            Assert.DoesNotContain(Faults(process), f => f.Contains("/UI"));
        }

        [Fact]
        public void StartAndEndUnits()
        {
            Assert.Equal(new[]
            {
                "StartEvent | StartEvent | The process has no start event.",
                "EndEventCount | EndEventCount | The process has no end event.",
            }, Faults(p =>
            {
                p.StartEvent = null;
                // The expected list has exactly these two faults, with nothing else from the flows
                // left pointing at the removed E.
                p.RemoveNode(p.GetUnitByID("E"));
            }));
        }

        [Fact]
        public void AdvanceConditionErrorMessages()
        {
            Assert.Equal(new[]
            {
                "Nodes[\"T\"]/AdvanceRuleHandler/Rules[0]/ErrorMessages | Nodes[\"T\"]/Rules[0]/ErrorMessages | The advance condition has no error message.",
                "Nodes[\"C\"]/AdvanceRuleHandler/Rules[0]/ErrorMessages | Nodes[\"C\"]/Rules[0]/ErrorMessages | The advance condition has no error message.",
            }, Faults(p =>
            {
                ((AdvanceRule)Task(p).AdvanceRules[0]).AdvanceCondition.Value = "days > 3";
                CallActivity call = Add<CallActivity>(p, "C", "T", "E");
                call.CalledElement.Value = "Sub";
                // Init gives the call activity its advance rule; the next line indexes it.
                // CalledElement is set so that the only fault here is the one on the error
                // message.
                call.Init();
                ((AdvanceRule)call.AdvanceRules[0]).AdvanceCondition.Value = "days > 3";
            }));
            Assert.Empty(Faults(p =>
            {
                AdvanceRule rule = (AdvanceRule)Task(p).AdvanceRules[0];
                rule.AdvanceCondition.Value = "days > 3";
                rule.ErrorMessages.SetValue("Too short.");
            }));
            // The condition "TRUE" needs no error message, unlike "days > 3".
            Assert.Empty(Faults(p => ((AdvanceRule)Task(p).AdvanceRules[0]).AdvanceCondition.Value = "TRUE"));
        }
    }
}
