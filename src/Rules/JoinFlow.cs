/*
 * Describes one incoming branch of a join rule: the source unit, whether it must arrive, and
 * whether it acts as controller.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    //聚合规则子流
    public class JoinFlow : ValueChangedNotifier
    {
        private Unit _unit;
        /// <summary>
        /// Branches are required by default; controller is off by default.
        /// </summary>
        private bool _must = true;
        private bool _controller = false;

        public Unit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        [ProcessNotNullOrEmptyValidator]
        public string UnitID
        {
            get
            {
                // Null without a unit, so the validator on UnitID sees an unset branch.
                if (this.Unit == null)
                {
                    return null;
                }

                return this.Unit.Code;
            }
        }

        public bool Must
        {
            get { return _must; }
            set { _must = value; }
        }

        public bool Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }
    }
}
