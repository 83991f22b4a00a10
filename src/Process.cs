/*
 * Process is the root workflow definition. It holds a version and a status, creator and modifier
 * details, two executor lists (orgs and urgers) and the owning module's code and name. Nodes come
 * from the ProcessNodeContainer base. The constructor passes both executor lists to the base
 * field-change hook and makes the process its own container. DoGetFullCode combines Code and
 * Version into one identifier. AllSignal builds a fresh list on each read: seven fixed system
 * signals, then signals from throw events, then each subprocess's own AllSignal.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process
{
    public class Process : ProcessNodeContainer
    {
        #region private 变量
        //流程版本
        private int _version = 0;

        //流程状态
        private string _status = null;

        //题头的
        private Executor _creator = new Executor();

        //题头的
        private Executor _modifier = new Executor();

        //题头的
        private string _createTime = null;

        //题头的
        private string _modifyTime = null;

        //题头的
        private ProcessList<Executor> _orgs = new ProcessList<Executor>(false);

        //题头的
        private ProcessList<Executor> _urgers = new ProcessList<Executor>(false);

        /// <summary>
        /// 所属模块主键
        /// </summary>
        private string _moduleFCode;

        /// <summary>
        /// 所属模块名称
        /// </summary>
        private string _moduleFName;
        #endregion

        #region 构造函数 ...
        public Process()
        {
            // Each executor list is reported to the base change hook once, with null as the old
            // value and the property name as key. Neither field is ever reassigned, because Orgs
            // and Urgers have no setter, so this single call covers the whole life of the list.
            OnProcessObjectFieldChanged(null, _orgs, "Orgs");
            OnProcessObjectFieldChanged(null, _urgers, "Urgers");

            // Container is set to this instance, so the root process is its own container.
            // IgnoreObjectPathName is a base flag and is only set here.
            IgnoreObjectPathName = true;
            Container = this;
        }
        #endregion

        #region 属性处理 ...
        /// <summary>
        /// 版本号
        /// </summary>
        public int Version
        {
            get { return _version; }
            set
            {
                // Assigning the current version returns early. Otherwise the value is stored, with
                // no notification and no range check, so zero and negative numbers are accepted.
                if (_version == value)
                    return;
                _version = value;
            }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 流程的创建者
        /// </summary>
        public Executor Creator
        {
            get { return _creator; }
            set { _creator = value; }
        }

        /// <summary>
        /// 流程的创建时间
        /// </summary>
        public string CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        /// <summary>
        /// 流程的修改者
        /// </summary>
        public Executor Modifier
        {
            get { return _modifier; }
            set { _modifier = value; }
        }

        /// <summary>
        /// 流程的修改时间
        /// </summary>
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }

        public string OrgExpression
        {
            get
            {
                // The expression is rebuilt from the current org list on every read through
                // Executor.GetListExpression, so it reflects executors added by AddOrg at any
                // time.
                return Executor.GetListExpression(_orgs);
            }
        }

        /// <summary>
        /// The value is appended to the same list that Orgs returns and OrgExpression reads. This
        /// method itself makes no null or duplicate check.
        /// </summary>
        public void AddOrg(Executor value)
        {
            _orgs.Add(value);
        }

        /// <summary>
        /// Uses the attribute's default constructor, which gives an empty target ruleset and
        /// needGetTarget false.
        /// </summary>
        [ProcessListValidator()]
        public ProcessList<Executor> Orgs
        {
            get { return _orgs; }
        }

        public string UregerExpression
        {
            get
            {
                // Same as OrgExpression, but built from the urger list. The property name is kept
                // exactly as declared.
                return Executor.GetListExpression(_urgers);
            }
        }

        public void AddUrger(Executor value)
        {
            _urgers.Add(value);
        }

        [ProcessListValidator()]
        public ProcessList<Executor> Urgers
        {
            get { return _urgers; }
        }

        /// <summary>
        /// 获取allSignal   目前走的都是系统定义信号 以及事件中定义的所有信号
        /// </summary>
        [ProcessSingnalRepeatValidator(7)]
        public List<Signal> AllSignal
        {
            get
            {
                // The seven entries added first always come before any event signals. The 7 passed
                // to ProcessSingnalRepeatValidator on this property matches this count of fixed
                // entries.
                List<Signal> signals = new List<Signal>();

                signals.Add(new Signal() { Name = "暂停", Value = "pause" });
                signals.Add(new Signal() { Name = "完成", Value = "finish" });
                signals.Add(new Signal() { Name = "中止", Value = "abort" });
                signals.Add(new Signal() { Name = "流转", Value = "advance" });
                signals.Add(new Signal() { Name = "回退", Value = "back" });
                signals.Add(new Signal() { Name = "转发", Value = "trans" });
                signals.Add(new Signal() { Name = "超时", Value = "timeout" });

                ThrowEvent throwEvent = null;
                // Only ThrowEvent and SubProcess nodes add anything. A throw event's signal is
                // added only when it is enabled and has a non-empty name. A subprocess's signals
                // are appended exactly as its AllSignal returns them, with no de-duplication here.
                // For example, one enabled named throw event plus one subprocess returning two
                // signals gives 7 + 1 + 2 = 10 entries.
                foreach (Node node in Nodes.Values)
                {
                    if (node is ThrowEvent)
                    {
                        throwEvent = node as ThrowEvent;
                        if (throwEvent.Signal.Enabled && !string.IsNullOrEmpty(throwEvent.Signal.Name))
                        {
                            signals.Add(throwEvent.Signal);
                        }
                    }
                    else if (node is SubProcess)
                    {
                        SubProcess subProcess = node as SubProcess;
                        List<Signal> subSignals = subProcess.AllSignal;
                        if (subSignals.Count > 0)
                        {
                            signals.AddRange(subSignals);
                        }
                    }
                }

                return signals;
            }
        }

        #region 父类属性处理 ...

        /// <summary>
        /// 唯一标识，便于查找
        /// </summary>
        [ProcessNotNullOrEmptyValidatorAttribute]
        public new string Code
        {
            // Code is re-declared with new so the not-null-or-empty validator is attached here.
            // Reads and writes go straight to base.Code.
            get { return base.Code; }
            set { base.Code = value; }
        }

        protected override string DoGetFullCode()
        {
            // Code and version are joined with a dot: Code "leave" and Version 3 give "leave.3". A
            // null Code gives ".3", because string concatenation treats null as empty.
            return Code + "." + Version.ToString();
        }

        /// <summary>
        /// 名称
        /// </summary>
        [ProcessNotNullOrEmptyValidatorAttribute]
        public new string Name
        {
            // Name is read-only at this level and returns base.Name unchanged. It is re-declared
            // only to carry the not-null-or-empty validator.
            get { return base.Name; }
        }

        /// <summary>
        /// 所属模块代码
        /// </summary>
        public string ModuleFCode
        {
            get { return _moduleFCode; }
            set { _moduleFCode = value; }
        }

        /// <summary>
        /// 所属模块名称
        /// </summary>
        public string ModuleFName
        {
            get { return _moduleFName; }
            set { _moduleFName = value; }
        }

        #endregion

        #endregion
    }
}
