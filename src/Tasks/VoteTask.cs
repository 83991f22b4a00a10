/*
 * VoteTask is a user task that owns a single VoteRuleHandler. VoteRules exposes that handler's
 * Rules list. Init first runs the base initialization, then registers the handler as an internal
 * listener for "init" at the "after" stage. UI and UserRules are re-declared from the base; UI
 * gains the UI validator and both pass straight through.
 */
using System.Diagnostics;
using System.Xml.Serialization;

using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Tasks
{
    /// <summary>
    /// 会签任务节点
    /// </summary>
    public class VoteTask : UserTask
    {
        #region private fields ...
        /// <summary>
        /// Created with the task and never reassigned, so VoteRuleHandler and VoteRules always
        /// refer to this one handler and its list.
        /// </summary>
        private VoteRuleHandler _voteRuleHandler = new VoteRuleHandler();
        #endregion

        #region 构造函数 ...

        /// <summary>
        /// 构造函数
        /// </summary>
        public VoteTask()
        {
            // The handler is reported to the field-change hook under "VoteRuleHandler", with null
            // as the old value.
            OnProcessObjectFieldChanged(null, _voteRuleHandler, "VoteRuleHandler");
        }
        #endregion

        #region Properties ...
        /// <summary>
        /// An empty target ruleset is passed explicitly; this matches the attribute's default.
        /// </summary>
        [ProcessObjectValidatorAttribute("")]
        public VoteRuleHandler VoteRuleHandler
        {
            get { return _voteRuleHandler; }
        }

        /// <summary>
        /// 规则列表（会签人）
        /// </summary>
        public ProcessList<Rule> VoteRules
        {
            get { return _voteRuleHandler.Rules; }
        }
        #endregion

        #region Methods ...
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            // The listener is registered only after base.Init has finished. The handler object
            // itself is the listener for "init" with the "after" stage.
            AddInternalListener("init", "after", VoteRuleHandler);
        }
        #endregion

        #region 父类属性处理 ...

        /// <summary>
        /// 界面规则 对应ui节点下的内容
        /// </summary>
        [ProcessUIValidatorAttribute]
        public new UI UI
        {
            get { return base.UI; }
        }

        /// <summary>
        /// 用户规则
        /// </summary>
        public new ProcessList<Rule> UserRules
        {
            // Re-declared without any validator attribute; it returns base.UserRules unchanged.
            get { return base.UserRules; }
        }
        #endregion
    }
}
