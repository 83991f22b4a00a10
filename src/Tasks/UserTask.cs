/*
 * Builds a human task around six rule handlers (user, advance, back, notice, transfer and
 * carbon-copy) plus a UI. Each is registered as a child object in the constructor, and each
 * handler exposes its rule list through a property. Init fills empty back, advance and user rule
 * lists with named defaults, runs the base initialization, then attaches transfer, carbon-copy and
 * refresh listeners. DoInitListener sets up init events, and DoCompleteListener sets up completion
 * and force events: the advance and back handlers are attached before completion, and the notice
 * handler and a second advance handler after it. GetTaskRuleHandler and GetUI return the same
 * objects as the UserRuleHandler and UI properties.
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using System.Xml.Serialization;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 用户任务
    /// </summary>
    public class UserTask : TaskUnit, ITaskRuleSupport, IUISupport
    {
        private UserRuleHandler _userRuleHandler = new UserRuleHandler();

        private AdvanceRuleHandler _advanceRuleHandler = new AdvanceRuleHandler();

        private BackRuleHandler _backRuleHandler = new BackRuleHandler();

        private NoticeRuleHandler _noticeRuleHandler = new NoticeRuleHandler();

        private TransRuleHandler _transRuleHandler = new TransRuleHandler();

        private CCRuleHandler _ccRuleHandler = new CCRuleHandler();

        private UI _ui = new UI();

        /// <summary>
        /// 用户任务
        /// </summary>
        public UserTask()
        {
            OnProcessObjectFieldChanged(null, _ui, "UI");

            OnProcessObjectFieldChanged(null, _userRuleHandler, "UserRuleHandler");

            OnProcessObjectFieldChanged(null, _advanceRuleHandler, "AdvanceRuleHandler");

            OnProcessObjectFieldChanged(null, _backRuleHandler, "BackRuleHandler");

            OnProcessObjectFieldChanged(null, _noticeRuleHandler, "NoticeRuleHandler");

            OnProcessObjectFieldChanged(null, _transRuleHandler, "TransRuleHandler");

            OnProcessObjectFieldChanged(null, _ccRuleHandler, "CCRuleHandler");            
        }

        [ProcessUIValidator]
        public UI UI
        {
            get { return _ui; }
        }

        #region UserRule Process Object Properties

        /// <summary>
        /// 实现ListenerHandlerSupport, 自定义规则用的
        /// </summary>
        [ProcessObjectValidator]
        public UserRuleHandler UserRuleHandler
        {
            get { return _userRuleHandler; }
        }

        /// <summary>
        /// 实现ListenerHandlerSupport, 自定义规则用的
        /// </summary>
        public RuleHandler GetTaskRuleHandler()
        {
            // Returns the user rule handler as the task rule handler, the same instance as
            // UserRuleHandler; the other five handlers are not reachable through this method.
            return _userRuleHandler;
        }

        public ProcessList<Rule> UserRules
        {
            get
            {
                return _userRuleHandler.Rules;
            }
        }

        #endregion

        #region AdvanceRule Process Object Properties

        [ProcessObjectValidator]
        public AdvanceRuleHandler AdvanceRuleHandler
        {
            get { return _advanceRuleHandler; }
        }

        public ProcessList<Rule> AdvanceRules
        {
            get
            {
                return _advanceRuleHandler.Rules;
            }
        }

        #endregion

        #region BackRule Process Object Properties

        [ProcessObjectValidator]
        public BackRuleHandler BackRuleHandler
        {
            get { return _backRuleHandler; }
        }

        public ProcessList<Rule> BackRules
        {
            get
            {
                return _backRuleHandler.Rules;
            }
        }

        #endregion

        #region NoticeRule Process Object Properties

        [ProcessObjectValidator]
        public NoticeRuleHandler NoticeRuleHandler
        {
            get { return _noticeRuleHandler; }
        }

        public ProcessList<Rule> NoticeRules
        {
            get
            {
                return _noticeRuleHandler.Rules;
            }
        }

        #endregion

        #region TransRule Process Object Properties

        [ProcessObjectValidator]
        public TransRuleHandler TransRuleHandler
        {
            get { return _transRuleHandler; }
        }

        public ProcessList<Rule> TransRules
        {
            get
            {
                return _transRuleHandler.Rules;
            }
        }

        #endregion

        #region CCRule Process Object Properties

        [ProcessObjectValidator]
        public CCRuleHandler CCRuleHandler
        {
            get { return _ccRuleHandler; }
        }

        public ProcessList<Rule> CCRules
        {
            get
            {
                return _ccRuleHandler.Rules;
            }
        }

        #endregion


        #region Unite Virtual Method

        protected override void DoInitListener()
        {
            // Base listeners are registered first, then the user rule handler, then the
            // carbon-copy handler. The carbon-copy handler is attached both here for "init" and in
            // Init for "trans", each time after the user or transfer rule handler.
            base.DoInitListener();
            //设置用户规则soPath
            AddInternalListener("init", "after", UserRuleHandler);

            //重新指定抄送规则电子流号的汇聚路径（抄送规则跟随用户任务规则）
            AddInternalListener("init", "after", CCRuleHandler); 
        }

        protected override void DoCompleteListener()
        {
            base.DoCompleteListener();                 
            //由于后续任务流转有异常，前置回退不完整,此处将前置回退移动到推进路径规则计算之前，
            AddInternalListener("complete", "before", AdvanceRuleHandler);
            // The same advance rule handler instance is also registered for the "force" event,
            // whereas the back rule handler is registered only for "complete".
            AddInternalListener("force", "before", AdvanceRuleHandler);
            AddInternalListener("complete", "before", BackRuleHandler);
            //续接提示规则后面执行

            AddInternalListener("complete", "after", NoticeRuleHandler);
            // A new AdvanceRuleHandler2 is created on each call and attached after completion,
            // following the notice handler; it is a separate object from AdvanceRuleHandler.
            AddInternalListener("complete", "after", new AdvanceRuleHandler2());
        }

        public override void Init()
        {
            // Uses the same defaulting as FreeTask: each empty list gets one named default rule,
            // and the default user rule's single executor carries the expression string
            // "getDefTaskExecutors()".
            if (BackRules.Count == 0)
            {
                BackRule r = new BackRule();
                r.Name = "defaultBackRule";
                BackRules.Add(r);
            }

            if (AdvanceRules.Count == 0)
            {
                AdvanceRule r = new AdvanceRule();
                r.Name = "defaultAdvanceRule";
                AdvanceRules.Add(r);
            }

            if (UserRules.Count == 0)
            {
                UserRule r = new UserRule();
                r.Name = "defaultUserRule";
                Executor e = new Executor();
                e.Value = "getDefTaskExecutors()";
                r.Executors.Add(e);
                UserRules.Add(r);
            }

            base.Init();

            // Transfer-event listeners are added after base.Init(), so they follow anything the
            // base registers; the transfer handler is attached before the carbon-copy handler.
            AddInternalListener("trans", "after", TransRuleHandler);

            //重新指定抄送规则电子流号的转换路径（抄送规则跟随用户任务规则）
            AddInternalListener("trans", "after", CCRuleHandler);          

            // A fresh RefreshHandler is attached to the "prophet" event after init; no field keeps
            // a reference to it.
            AddInternalListener("prophet", "after", new RefreshHandler());
        }


        public UI GetUI()
        {
            return _ui;
        }

        #endregion
    }
}
