/*
 * Extends BaseUserRule with a CreateTask flag that defaults to true and a read-only Mode that
 * returns the inherited Tips expression rather than a separate value.
 */
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Rules
{
    /// <summary>
    /// 提示规则
    /// </summary>
    public class TipsRule : BaseUserRule
    {
        public Expression Mode
        {
            get
            {
                return Tips;
            }
        }

        private bool _createTask = true;

        public bool CreateTask
        {
            get
            {
                return _createTask;
            }
            set
            {
                _createTask = value;
            }
        }
    }
}
