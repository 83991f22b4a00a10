/*
 * Gives a handler a Script that starts as a new instance and reports every replacement under the
 * name "Script".
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Handlers
{

    public class ScriptHandler : Handler
    {
        public ScriptHandler()
        {
            // Field initializers run before this body, so _script is already the new Script when
            // its first change report is sent.
            this.OnProcessObjectFieldChanged(null, _script, "Script");

        }
        private Script _script = new Script();
        /// <summary>
        /// Property Script.
        /// </summary>
        [ProcessObjectValidator("", false)]
        public Script Script
        {
            get { return _script; }
            set
            {
                if (Equals(value, _script))
                {
                    return;
                }
                var old = _script;
                _script = value;
                this.OnProcessObjectFieldChanged(old, value, "Script");
            }
        }
    }
}
