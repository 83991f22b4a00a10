/*
 * Describes one branch of a fork rule: the target unit, exposed through UnitID, and whether the
 * branch is required.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    //分发规则子流
    public class ForkFlow : ValueChangedNotifier
    {
        private Unit _unit;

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
                // Null when no unit is set, so the not-null-or-empty validator sees an unset
                // branch.
                if (this.Unit == null)
                {
                    return null;
                }

                return this.Unit.Code;
            }
        }

        /// <summary>
        /// Branches are required unless Must is set to false.
        /// </summary>
        private bool _must = true;
        public bool Must
        {
            get { return _must; }
            set { _must = value; }
        }
    }
}
