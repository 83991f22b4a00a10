/*
 * Describes a parallel join as a mode string, a cancel-parallel flag and a list of JoinFlow
 * entries, each pointing at one unit. The constructor registers the flow list through
 * OnProcessObjectFieldChanged, and UnitsToFlows fills that same list. Flows carries list and
 * not-null-or-empty validator attributes.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Validators;
using System.Xml.Serialization;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    /// <summary>
    /// 并行汇聚规则
    /// </summary>
    public class JoinRule : Rule
    {
        String _mode = null;

        private bool _cancelParallel = false;

        ProcessList<JoinFlow> _flows = new ProcessList<JoinFlow>(false);

        public JoinRule()
        {
            OnProcessObjectFieldChanged(null, _flows, "Flows");
        }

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

        #region Processlist Properties

        [ProcessListValidator(false)]
        [ProcessNotNullOrEmptyValidator(false)]
        public ProcessList<JoinFlow> Flows
        {
            get
            {
                return _flows;
            }
        }

        public bool CancelParallel
        {
            get { return _cancelParallel; }
            set { _cancelParallel = value; }
        }

        /// <summary>
        /// Appends one mandatory flow per unit in list order and keeps any flows already present;
        /// with units [A, B, C] three flows are added, and an empty list adds none.
        /// </summary>
        public void UnitsToFlows(List<Unit> units)
        {
            for (int i = 0; i < units.Count; i++)
            {
                JoinFlow flw = new JoinFlow();

                flw.Unit = (units[i]);

                flw.Must = true; //转换来的一定是必须执行

                Flows.Add(flw);
            }
        }

        #endregion
    }
}
