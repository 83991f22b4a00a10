/*
 * Describes a parallel split as a mode string and a list of ForkFlow branches, each pointing at
 * one unit. The constructor registers the flow list once through OnProcessObjectFieldChanged, and
 * UnitsToFlows then fills that same list. Flows carries not-null-or-empty and list validator
 * attributes.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    /// <summary>
    /// 并行网关分支规则
    /// </summary>
    public class ForkRule : Rule
    {
        String _mode = null;

        ProcessList<ForkFlow> _flows = new ProcessList<ForkFlow>(false);

        public ForkRule()
        {
            OnProcessObjectFieldChanged(null, _flows, "Flows");
        }

        #region ForkRule Properties

        public String Mode
        {
            get
            {
                return _mode;
            }

            set
            {
                _mode = value;
            }
        }

        #endregion

        #region Processlist Properties

        /// <summary>
        /// 分支流
        /// </summary>
        [ProcessNotNullOrEmptyValidator(false)]
        [ProcessListValidator(false)]
        public ProcessList<ForkFlow> Flows
        {
            get
            {
                return _flows;
            }
        }

        /// <summary>
        /// Appends one mandatory flow per unit in list order without clearing existing flows, so
        /// calling it twice with [A, B] leaves four flows; an empty list adds nothing.
        /// </summary>
        public void UnitsToFlows(List<Unit> units)
        {
            for (int i = 0; i < units.Count; i++)
            {
                ForkFlow flw = new ForkFlow();

                flw.Unit = (units[i]);

                flw.Must = true; //转换来的一定是必须执行

                Flows.Add(flw);
            }
        }

        #endregion
    }
}
