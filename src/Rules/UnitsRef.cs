/*
 * Holds an enabled flag and a list of units; Enabled2 is true only when the flag is set and at
 * least one unit is listed. Units returns the list itself, so callers add or remove units on it
 * directly.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    public class UnitsRef : ValueChangedNotifier
    {
        private Boolean _enabled = false;

        private List<Unit> _units = new ProcessList<Unit>(false);

        public Boolean Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                _enabled = value;
            }
        }

        public Boolean Enabled2
        {
            get
            {
                return _enabled && _units.Count > 0;
            }
        }

        public List<Unit> Units
        {
            get
            {
                return _units;
            }
        }
    }
}
