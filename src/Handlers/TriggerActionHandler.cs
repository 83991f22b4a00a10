/*
 * Gives a handler a TriggerAction created with it and exposed read-only, without change reports.
 */
using System;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Handlers
{
    public class TriggerActionHandler:Handler
    {
        TriggerAction _action = new TriggerAction();

        public TriggerAction Action
        {
            get { return _action; }
        }
    }
}
