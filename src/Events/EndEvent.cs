using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process.Events
{
}
