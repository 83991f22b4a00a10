/*
 * Runs a script through a ScriptHandler that is created with the task and registered under
 * "Handler". The Script property reads and writes the handler's script, and Init attaches the
 * handler as an "after init" listener once base initialization is done.
 */
using System;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Validators;
using System.Collections.Generic;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 脚本任务
    /// </summary>
    public class ScriptTask : TaskUnit
    {
        private ScriptHandler _handler = new ScriptHandler();

        public ScriptTask()
        {
            OnProcessObjectFieldChanged(null, _handler, "Handler");
        }

        #region Script Handler Process Object Properties

        [ProcessObjectValidator]
        public Script Script
        {
            get { return _handler.Script; }
            // Replaces the script on the existing handler; the handler stays the same instance and
            // is not registered again.
            set { _handler.Script = value; }
        }

        #endregion

        #region Unit Virtual Methods

        public override void Init()
        {
            base.Init();
            AddInternalListener("init", "after", _handler);
        }

        new public List<Unit> OutputUnits
        {
            get
            {
                return base.OutputUnits;
            }
        }

        #endregion
    }
}
