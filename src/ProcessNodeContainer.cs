/*
 * Holds a process's start rules, notice rules, start event, UI settings and trigger wiring, and
 * registers the handlers that act on them. The start and notice rule handlers are created lazily
 * through overridable factory methods. The rule lists are the handlers' own lists, so reading
 * StartRules or NoticeRules creates the handler. Init reads the rules and triggers present when it
 * runs: it adds a default start rule when there is none, then subscribes the handlers and each
 * trigger that has rules to internal events.
 */
using System;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Parsers.XML;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process
{
    public class ProcessNodeContainer : NodeContainer,IUISupport
    {
        StartEvent _startEvent = null;
        StartRuleHandler _startRuleHandler = null;
        NoticeRuleHandler _noticeRuleHandler = null;

        #region Start Rule
        public void AddStartRule(StartRule value)
        {
            StartRules.Add(value);
        }

        /// <summary>
        /// Returns the handler's own list, so rules added here are the ones the handler holds.
        /// </summary>
        public ProcessList<Rule> StartRules
        {
            get { return StartRuleHandler.Rules; }
        }

        /// <summary>
        /// Override to supply a specialised handler; it is called when StartRuleHandler is first
        /// read.
        /// </summary>
        protected virtual StartRuleHandler DoCreateStartRuleHandler()
        {
            return new StartRuleHandler();
        }

        [ProcessObjectValidator()]
        public StartRuleHandler StartRuleHandler
        {
            get
            {
                // The change notification passes null as the old value because no handler existed
                // before.
                if (_startRuleHandler == null)
                {
                    _startRuleHandler = DoCreateStartRuleHandler();
                    OnProcessObjectFieldChanged(null, _startRuleHandler, "StartRuleHandler");
                }

                return _startRuleHandler;
            }
        }
        #endregion

        #region Notice Rule
        public void AddNoticeRule(NoticeRule value)
        {
            NoticeRules.Add(value);
        }

        public ProcessList<Rule> NoticeRules
        {
            get { return NoticeRuleHandler.Rules; }
        }

        /// <summary>
        /// Override to supply a specialised handler; it is called when NoticeRuleHandler is first
        /// read.
        /// </summary>
        protected virtual NoticeRuleHandler DoCreateNoticeRuleHandler()
        {
            return new NoticeRuleHandler();
        }

        [ProcessObjectValidator()]
        public NoticeRuleHandler NoticeRuleHandler
        {
            get
            {
                if (_noticeRuleHandler == null)
                {
                    _noticeRuleHandler = DoCreateNoticeRuleHandler();
                    OnProcessObjectFieldChanged(null, _noticeRuleHandler, "NoticeRuleHandler");
                }

                return _noticeRuleHandler;
            }
        }
        #endregion

        UI _ui = new UI();
        public UI UI
        {
            get { return _ui; }
        }

        [ProcessStartUnitNotNullValidator()]
        public StartEvent StartEvent
        {
            get { return _startEvent; }
            set { _startEvent = value; }
        }

        [ProcessEndUnitNotNullValidator()]
        public int EndEventCount
        {
            // Scans all nodes on every read and counts the EndEvent instances; the result is 0
            // when there are none.
            get
            {
                int count = 0;

                var itr = Nodes.Values.GetEnumerator();

                while (itr.MoveNext())
                {
                    if (itr.Current is EndEvent) count += 1;
                }

                return count;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            AddInternalListener("complete", "after", new ProcessCompleteHandler()); ;
            AddInternalListener("init", "after", new ProcessInitHandler());

            #region 初始化流程触发规则
            // With no start rule configured, a rule named defaultStartRule is added, whose
            // Condition starts as true, so the start handler holds at least one rule when it is
            // subscribed.
            if (StartRules.Count == 0)
            {
                StartRule defaultStartRule = new StartRule();
                defaultStartRule.Name = "defaultStartRule";
                StartRules.Add(defaultStartRule);
            }
            #endregion

            // ProcessInitHandler is registered on init/after ahead of StartRuleHandler, and
            // ProcessCompleteHandler on complete/after ahead of NoticeRuleHandler.
            AddInternalListener("init", "after", StartRuleHandler);
            AddInternalListener("start", "after", new StartRuleHandler2());
            AddInternalListener("complete", "after", NoticeRuleHandler);
            AddInternalListener("refresh", "after", new RefreshHandler());
            AddInternalListener("play", "after", new PlayHandler());

            //添加每个触发器的规则

            for (int i = 0; i < Triggers.Count; i++)
            {
                Trigger trigger = Triggers[i];
                // Triggers without rules are skipped; otherwise the event name is the trigger's
                // action followed by Trigger, e.g. action submit gives submitTrigger.
                if (trigger.TriggerRules.Count > 0)
                {
                    AddInternalListener(trigger.Action + "Trigger", "after", trigger.TriggerRuleHandler); ;
                }
            }
        }

        public new string Code
        {
            get { return base.Code; }
            set { base.Code = value; }
        }

        public new string Name
        {
            get { return base.Name; }
        }

        public UI GetUI()
        {
            return _ui;
        }
    }
}
