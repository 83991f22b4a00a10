/*
 * Rule models for user-facing steps. BaseUserRule holds executor lists, a UI, operates, several
 * expressions and keyed task attributes. NoticeRule adds a ';'-separated When list, which it turns
 * into a condition string. BackRule describes where a returned task goes and how it then advances;
 * range and mode are kept as strings and tested by substring. BaseUserRule2 adds execute and
 * preempt modes, a finish ratio and a calendar. Constructors report their child objects through
 * OnProcessObjectFieldChanged with a null old value, and the UI and Operates setters report old
 * and new values under the same names. Validator attributes on the properties declare the checks.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    //用户规则
    public class BaseUserRule : Rule
    {
        /// <summary>
        /// This is a plain count with no change notification.
        /// </summary>
        private int _executorCount;
        private MultiLangExpression _topics = new MultiLangExpression();
        private MultiLangExpression _content = new MultiLangExpression();
        private Expression _priority = new Expression();
        private ProcessList<Executor> _executors = new ProcessList<Executor>();
        private ProcessList<Executor> _executorRanges = new ProcessList<Executor>();
        private UI _ui = new UI();
        private ProcessList<Operate> _operates = new ProcessList<Operate>();
        private Expression _tips = new Expression();
        private ProcessDictionary<string, TaskAttribute> _taskAttributes = new ProcessDictionary<string, TaskAttribute>();

        public BaseUserRule()
        {
            // Each call reports a child with a null old value under the same name that the
            // matching setter uses later.
            this.OnProcessObjectFieldChanged(null, _executors, "Executors");
            this.OnProcessObjectFieldChanged(null, _executorRanges, "ExecutorRanges");
            this.OnProcessObjectFieldChanged(null, _ui, "UI");
            this.OnProcessObjectFieldChanged(null, _operates, "Operates");
            this.OnProcessObjectFieldChanged(null, _taskAttributes, "TaskAttributes");
        }

        [ProcessObjectValidator("")]
        public MultiLangExpression Topics
        {
            get { return _topics; }
        }

        [ProcessObjectValidator("")]
        public MultiLangExpression Content
        {
            get { return _content; }
        }

        public Expression Priority
        {
            get { return _priority; }
        }

        public string ExecutorExpression
        {
            // The expression is rebuilt from the current executor list on every read.
            get { return Executor.GetListExpression(_executors); }
        }

        public string ExecutorRangeExpression
        {
            get { return Executor.GetListExpression(_executorRanges); }
        }

        public int ExecutorCount
        {
            get { return _executorCount; }
            set { _executorCount = value; }
        }

        public ProcessList<Executor> Executors
        {
            get { return _executors; }
        }

        public void AddExecutor(Executor value)
        {
            // This appends to the same list instance that was registered in the constructor.
            _executors.Add(value);
        }

        public ProcessList<Executor> ExecutorRanges
        {
            get { return _executorRanges; }
        }

        public void AddExecutorRange(Executor value)
        {
            _executorRanges.Add(value);
        }

        public UI UI
        {
            get { return _ui; }
            set
            {
                // The check skips both the same instance and an Equals-equal value, so an
                // unchanged value is not reported.
                if (object.Equals(value, _ui)) return;
                UI oldValue = _ui;
                _ui = value;
                // The replaced UI and the new one are reported together under "UI".
                this.OnProcessObjectFieldChanged(oldValue, value, "UI");
            }
        }

        [ProcessListValidator(false)]
        public ProcessList<Operate> Operates
        {
            get { return _operates; }
            set
            {
                // Replacing the list moves the "Operates" link to the new list.
                if (object.Equals(value, _operates)) return;
                ProcessList<Operate> oldValue = _operates;
                _operates = value;
                this.OnProcessObjectFieldChanged(oldValue, value, "Operates");
            }
        }

        public Expression Tips
        {
            get { return _tips; }
        }

        public void AddTaskAttribute(TaskAttribute attribute)
        {
            // The entry is keyed by the attribute's own Key.
            _taskAttributes.Add(attribute.Key, attribute);
        }

        [ObjectDictionaryValidator]
        public ProcessDictionary<string, TaskAttribute> TaskAttributes
        {
            get { return _taskAttributes; }
        }
    }

    //通知规则
    public class NoticeRule : BaseUserRule
    {
        private string _when;

        public string When
        {
            get { return _when; }
            set
            {
                // Unlike UI, this setter sends no change notification; it only skips equal values.
                if (value == _when) return;
                _when = value;
            }
        }

        public bool CreateTask()
        {
            // The method always returns false.
            return false;
        }

        /// <summary>
        /// This builds a condition that is true when any listed action, or its "Query" form, is in
        /// progress. For example, When "start;finish" gives "doingAction('start') ||
        /// doingAction('startQuery') || doingAction('advance') || doingAction('advanceQuery')".
        /// </summary>
        protected override string DoGetCondition2()
        {
            // A null or empty When gives "false". A When made only of ';' separators skips every
            // segment and returns "".
            if (string.IsNullOrEmpty(When)) return "false";
            string[] actions = _when.Split(new char[] { ';' });
            string result = "";
            for (int i = 0; i < actions.Length; i++)
            {
                string action = actions[i];
                // Empty segments, as in "a;;b" or a trailing ';', are dropped. Segments are not
                // trimmed.
                if (string.IsNullOrEmpty(action)) continue;

                // The match is exact and case-sensitive.
                if (action.Equals("finish"))
                {//兼容旧数据
                    action = "advance";
                }

                string action2 = string.Format("{0}Query", action);
                string currentOpertion = string.Format("doingAction('{0}') || doingAction('{1}')", action, action2);
                // The first action starts the result, and each later one is joined with " || ".
                if (result.Length == 0)
                {
                    result = currentOpertion;
                }
                else
                {
                    result = string.Format("{0} || {1}", result, currentOpertion);
                }
            }
            return result;
        }

        /// <summary>
        /// This hides the base property only to attach validators, and returns the same list.
        /// </summary>
        [ProcessListValidator(false)]
        [SameNullOrNotNullValidator("When", "ExecutorRanges", SameNullOrNotNullType.NullOrNotNull, SameNullOrNotNullThen.FormerPropertyNotNullThen, true)]
        new public ProcessList<Executor> ExecutorRanges
        {
            get
            {
                return base.ExecutorRanges;
            }
        }
    }

    //回退规则
    public class BackRule : Rule
    {
        private bool _cancelParallel = false;
        private bool _fillParallel = false;
        private bool _cacheControl = false;
        private string _tips;
        /// <summary>
        /// The back condition starts as a Condition built from "true".
        /// </summary>
        private Condition _backCondition = new Condition("true");
        private MultiLangExpression _erroMessages = new MultiLangExpression();
        private List<Unit> _toUnits = new List<Unit>();
        /// <summary>
        /// The default range "root" makes ToRoot true and ToAll and ToPrev false.
        /// </summary>
        private string _toRange = "root";
        /// <summary>
        /// The default mode "me" makes ThenAdvanceToMe true and the other two modes false.
        /// </summary>
        private string _thenAdvanceTo = "me";
        private bool _force = true;

        public BackRule()
        {
            this.OnProcessObjectFieldChanged(null, _backCondition, "BackCondition");
            this.OnProcessObjectFieldChanged(null, _erroMessages, "ErrorMessages");
        }

        [ProcessObjectValidator("")]
        public Condition BackCondition
        {
            get { return _backCondition; }
        }

        public void AddErrorMessage(Expression expr)
        {
            _erroMessages.AddObject(expr);
        }

        [ProcessObjectValidator("")]
        public MultiLangExpression ErrorMessages
        {
            get { return _erroMessages; }
        }

        /// <summary>
        /// 目标环节
        /// </summary>
        [ProcessNotNullInAllValidator(new string[] { "ToUnits", "ToRange" }, false, true)]
        public List<Unit> ToUnits
        {
            get { return _toUnits; }
        }

        /// <summary>
        /// 目标范围:root,all,prev
        /// </summary>
        public string ToRange
        {
            get { return _toRange; }
            set { _toRange = value; }
        }

        /// <summary>
        /// 回退后默认的环节推进方式
        /// </summary>
        [ProcessNotNullOrEmptyValidator]
        public string ThenAdvanceMode
        {
            get { return _thenAdvanceTo; }
            set { _thenAdvanceTo = value; }
        }

        /// <summary>
        /// 是否不受允许推进条件限制,默认为true
        /// </summary>
        public bool Force
        {
            get { return _force; }
            set { _force = value; }
        }

        public bool CancelParallel
        {
            get { return _cancelParallel; }
            set { _cancelParallel = value; }
        }

        public bool FillParallel
        {
            get { return _fillParallel; }
            set { _fillParallel = value; }
        }

        public bool CacheControl
        {
            get { return _cacheControl; }
            set { _cacheControl = value; }
        }

        public bool ToRoot
        {
            // This is a substring test, so "root,prev" sets both ToRoot and ToPrev. A null value
            // from the setter makes these getters throw.
            get { return _toRange.IndexOf("root") >= 0 ? true : false; }
        }

        public bool ToAll
        {
            get { return _toRange.IndexOf("all") >= 0 ? true : false; }
        }

        public bool ToPrev
        {
            get { return _toRange.IndexOf("prev") >= 0 ? true : false; }
        }

        public bool ThenAdvanceToDefault
        {
            get { return _thenAdvanceTo.IndexOf("default") >= 0 ? true : false; }
        }

        public bool ThenAdvanceToMe
        {
            get { return _thenAdvanceTo.IndexOf("me") >= 0 ? true : false; }
        }

        public bool ThenAdvanceToUser
        {
            // This flag tests for the text "executor", not "user".
            get { return _thenAdvanceTo.IndexOf("executor") >= 0 ? true : false; }
        }

        public string Tips
        {
            get { return _tips; }
            set { _tips = value; }
        }
    }

    //判定规则
    public class BaseUserRule2 : BaseUserRule
    {
        /// <summary>
        /// The default strings are used as they stand.
        /// </summary>
        private string _executeMode = "paralle";
        private string _preemptMode = "open";
        /// <summary>
        /// The ratio defaults to 100 and is not range-checked here.
        /// </summary>
        private int _finishRage = 100;//完成比例(N)达成时候结束当前任务
        private Calendar _calendar = new Calendar();//时限

        public BaseUserRule2()
        {
            // Only the calendar is registered here; the other fields are plain values.
            this.OnProcessObjectFieldChanged(null, _calendar, "Calendar");
        }

        public string ExecuteMode
        {
            get { return _executeMode; }
            set { _executeMode = value; }
        }

        public string PreemptMode
        {
            get { return _preemptMode; }
            set { _preemptMode = value; }
        }

        public int FinishRage
        {
            get { return _finishRage; }
            set { _finishRage = value; }
        }

        [ProcessObjectValidator("")]
        public Calendar Calendar
        {
            get { return _calendar; }
        }
    }
}
