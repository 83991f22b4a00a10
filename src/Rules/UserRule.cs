/*
 * Describes the rules for a user task. It adds controller and urger executor lists, each with an
 * expression built from it through Executor.GetListExpression. It also adds a candidate mode
 * string, which ExecutorByLastTime views as a true/false flag. Both lists are reported to
 * OnProcessObjectFieldChanged by the constructor. Executors and ExecutorRanges come unchanged from
 * the base rule.
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using System.Xml.Serialization;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    /// <summary>
    /// 用户任务规则
    /// </summary>
    public class UserRule : BaseUserRule2
    {
        /// <summary>
        /// Shared by ExecutorDef and ExecutorByLastTime; setting either one overwrites the value
        /// the other reads.
        /// </summary>
        private String _executor = null;

        /// <summary>
        /// Both lists are built with the false argument, and the constructor reports them as
        /// "Controllers" and "Urgers".
        /// </summary>
        private ProcessList<Executor> _controllers = new ProcessList<Executor>(false);

        private ProcessList<Executor> _urgers = new ProcessList<Executor>(false);

        public UserRule()
        {
            OnProcessObjectFieldChanged(null, _controllers, "Controllers");
            OnProcessObjectFieldChanged(null, _urgers, "Urgers");
        }

        #region UserRule Process Property

        /// <summary>
        /// 取控制人链表达式
        /// </summary>
        public string ControllerExpression
        {
            get
            {
                // Rebuilt on each read, so controllers added later through AddController are
                // included.
                return Executor.GetListExpression(_controllers);
            }
        }

        /// <summary>
        /// 取催办人链表达式
        /// </summary>
        public string UrgerExpression
        {
            get
            {
                return Executor.GetListExpression(_urgers);
            }
        }

        #endregion

        #region Processlist Properties

        /// <summary>
        /// 获取控制链
        /// </summary>
        [ProcessListValidator(false)]
        public ProcessList<Executor> Controllers
        {
            get { return _controllers; }
        }

        /// <summary>
        /// 增加一个控制链
        /// </summary>
        /// <param name="value">控制链</param>
        public void AddController(Executor value)
        {
            _controllers.Add(value);
        }

        /// <summary>
        /// 获取催办链
        /// </summary>
        [ProcessListValidator(false)]
        public ProcessList<Executor> Urgers
        {
            get { return _urgers; }
        }

        /// <summary>
        /// 增加一个催办链
        /// </summary>
        /// <param name="value">催办链</param>
        public void AddUrger(Executor value)
        {
            _urgers.Add(value);
        }

        /// <summary>
        /// 是否使用最后一次执行候选者作为新一次的候选者
        /// </summary>
        public bool ExecutorByLastTime
        {
            get
            {
                // True only when the mode is exactly "lt"; null, empty or any other value gives
                // false.
                if (String.IsNullOrEmpty(_executor))
                {
                    return false;
                }
                return _executor.Equals("lt");
            }
            set
            {
                // Worked case: with ExecutorDef = "x", setting this to false clears the mode to
                // null, and setting it to true replaces "x" with "lt".
                if (value)
                {
                    _executor = "lt";
                }
                else
                {
                    _executor = null;
                }
            }
        }

        /// <summary>
        /// 执行候选者模式
        /// </summary>
        public String ExecutorDef
        {
            get
            {
                return _executor;
            }
            set
            {
                _executor = value;
            }
        }


        /// <summary>
        /// Both properties pass the base lists through unchanged and attach no validator.
        /// </summary>
        public ProcessList<Executor> Executors
        {
            get { return base.Executors; }
        }

        public ProcessList<Executor> ExecutorRanges
        {
            get { return base.ExecutorRanges; }
        }

        #endregion
    }
}
