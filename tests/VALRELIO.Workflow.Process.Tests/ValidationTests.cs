using System.Linq;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Validators;
using Xunit;

namespace VALRELIO.Workflow.Process.Tests
{
    public class ValidationTests
    {
        /// <summary>
        /// A start event, a user task with a form and an end event, joined by two flows.
        /// </summary>
        internal static Process SmallProcess(string taskCode)
        {
            Process process = new Process();
            process.Code = "P1";
            process.Names.AddObject2("", "Leave");
            StartEvent start = new StartEvent();
            start.Code = "S";
            start.Names.AddObject2("", "Start");
            UserTask task = new UserTask();
            task.Code = taskCode;
            task.Names.AddObject2("", "Approve");
            task.UI.URL.Value = "approve.html";
            EndEvent end = new EndEvent();
            end.Code = "E";
            end.Names.AddObject2("", "End");
            process.AddNode(start);
            process.AddNode(task);
            process.AddNode(end);
            process.StartEvent = start;
            SequenceFlow f1 = new SequenceFlow();
            f1.Code = "F1";
            process.AddNode(f1);
            f1.Source = start;
            f1.Target = task;
            SequenceFlow f2 = new SequenceFlow();
            f2.Code = "F2";
            process.AddNode(f2);
            f2.Source = task;
            f2.Target = end;
            process.Init();
            return process;
        }

        [Fact]
        public void AMissingCodeIsReportedAtTheNode()
        {
            ProcessValidationResults results = ProcessValidation.Validate(SmallProcess(""));

            ValidationResult code = Assert.Single(results.Results, r => r.ValidationUri.Key.EndsWith("/Code"));
            Assert.Equal("Nodes[\"\"]/Code", code.ValidationUri.Key);
            Assert.Equal("Nodes[\"\"]/Code", code.ValidationUri.Caption);
            Assert.Equal("The value must not be empty.", code.Message);
            Assert.Contains("Nodes[\"\"]/Code:The value must not be empty.", results.ToFullString());

            Assert.True(ProcessValidation.Validate(SmallProcess("T")).IsValid);
        }
    }
}
