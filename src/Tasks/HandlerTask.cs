/*
 * Delegates a task's work to a replaceable Handler. The setter reports changes through
 * OnProcessObjectFieldChanged, and Init attaches the current handler as an "after init" listener
 * after the base initialization.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 句柄任务
    /// </summary>
    public class HandlerTask : TaskUnit
    {
        protected Handler _handler = null;

        #region HandlerTask Unit Types Properties

        [ProcessObjectValidator]
        public Handler Handler
        {
            get { return _handler; }
            set
            {
                if (Equals(value, _handler))
                {
                    return;
                }

                Handler oldValue = _handler;
                _handler = value;
                OnProcessObjectFieldChanged(oldValue, value, "Handler");
            }
        }

        #endregion

        #region Unit Virtual Methods
        
        public override void Init()
        {
            base.Init();

            // Uses the handler held when Init runs; a handler assigned afterwards is not attached
            // here.
            AddInternalListener("init", "after", Handler);
        }

        #endregion
    }
}
