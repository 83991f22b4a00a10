/*
 * Parsers for task units. TaskUnitParser adds the "async" flag on top of UnitParser.
 * UserTaskParser and FreeTaskParser hand the task's own UI object to a UIParser before it parses,
 * and afterwards sort each parsed rule into a list by its runtime type. ApprovalTaskParser and
 * VoteTaskParser extend UserTaskParser with one more rule list, which they check before falling
 * back to the user-task chain. Serializing writes the base content, then the UI if it is enabled,
 * then each rule list in a fixed order; a subclass appends its own list last.
 */
namespace VALRELIO.Workflow.Process.Parsers.Tasks
{
    using VALRELIO.Workflow.Process.Rules;
    using VALRELIO.Workflow.Process.Tasks;
    using VALRELIO.Workflow.Process.Parsers.Common;

    ///<summary>
    ///任务单元解析器虚类：the unit's content and the async flag.<see cref="TaskUnit"/>
    ///</summary>
    public abstract class TaskUnitParser : UnitParser
    {
        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            // The object's current Async value is the default, so a missing attribute leaves it
            // unchanged.
            TaskUnit.Async = _content.GetAttributeBoolValue("async", TaskUnit.Async);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // Async is written with false as the default passed to the setter.
            _content.SetAttributeBoolValue("async", TaskUnit.Async, false);
        }

        public TaskUnit TaskUnit
        {
            get { return (TaskUnit)Object; }
        }
    }

    ///<summary>
    ///用户任务解析器：the UI filled in place, and the user, advance, back, notice, trans and copy
    ///rules, written as child elements and sorted back by rule type.<see cref="UserTask"/>
    ///</summary>
    public class UserTaskParser : TaskUnitParser
    {
        protected override object DoCreateObject()
        {
            return new UserTask();
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Before a UI child is parsed, its parser gets the task's existing UI instance, so
            // parsing fills that object in place rather than creating a new one. The base hook is
            // skipped for this child.
            if (parser is UIParser)
            {
                parser.Object = UserTask.UI;
                return;
            }
            base.DoBeforeParseChildNode(node, parser);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Each parsed object goes to the first list whose type it matches. Anything that
            // matches none of them is passed to the base hook.
            object o = parser.Object;
            if (o is UserRule)
            {
                UserTask.UserRules.Add((Rule)o);
            }
            else if (o is AdvanceRule)
            {
                UserTask.AdvanceRules.Add((Rule)o);
            }
            else if (o is BackRule)
            {
                UserTask.BackRules.Add((Rule)o);
            }
            else if (o is NoticeRule)
            {
                UserTask.NoticeRules.Add((Rule)o);
            }
            else if (o is TransRule)
            {
                UserTask.TransRules.Add((Rule)o);
            }
            else if (o is CCRule)
            {
                UserTask.CCRules.Add((Rule)o);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // A disabled UI writes no element. On a later parse the task's UI is then left as
            // constructed.
            if (UserTask.UI.Enabled) DoSerializeObject(UserTask.UI);
            // Rule lists are written in this order. Parsing sorts rules by type, so the order of
            // the elements does not matter when reading.
            DoSerializeList(UserTask.UserRules, "", false);
            DoSerializeList(UserTask.AdvanceRules, "", false);
            DoSerializeList(UserTask.BackRules, "", false);
            DoSerializeList(UserTask.NoticeRules, "", false);
            DoSerializeList(UserTask.TransRules, "", false);
            DoSerializeList(UserTask.CCRules, "", false);
        }

        public override void Clear()
        {
            base.Clear();
            // The UI is cleared rather than replaced, because child parsing fills this same
            // instance.
            UserTask.UI.Clear();
            UserTask.UserRules.Clear();
            UserTask.AdvanceRules.Clear();
            UserTask.BackRules.Clear();
            UserTask.NoticeRules.Clear();
            UserTask.TransRules.Clear();
            UserTask.CCRules.Clear();
        }

        public UserTask UserTask
        {
            get { return (UserTask)Object; }
        }
    }

    ///<summary>
    ///审批任务解析器：a user task with its approval rules.<see cref="ApprovalTask"/>
    ///</summary>
    public class ApprovalTaskParser : UserTaskParser
    {
        protected override object DoCreateObject()
        {
            return new ApprovalTask();
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Approval rules are caught here before UserTaskParser's type chain, so they never
            // reach the user-task lists.
            if (parser.Object is ApprovalRule)
            {
                ApprovalTask.ApprovalRules.Add((Rule)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // Approval rules are written after all the user-task rule lists.
            DoSerializeList(ApprovalTask.ApprovalRules, "", false);
        }

        public ApprovalTask ApprovalTask
        {
            get { return (ApprovalTask)Object; }
        }
    }

    ///<summary>
    ///会签任务解析器：a user task with its vote rules.<see cref="VoteTask"/>
    ///</summary>
    public class VoteTaskParser : UserTaskParser
    {
        protected override object DoCreateObject()
        {
            return new VoteTask();
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Vote rules are taken here; every other child goes through UserTaskParser's chain.
            if (parser.Object is VoteRule)
            {
                VoteTask.VoteRules.Add((Rule)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // Vote rules are written after all the user-task rule lists.
            DoSerializeList(VoteTask.VoteRules, "", false);
        }

        public VoteTask VoteTask
        {
            get { return (VoteTask)Object; }
        }
    }

    ///<summary>
    ///自由任务解析器：the UI filled in place, and the user, advance and back rules.<see cref="FreeTask"/>
    ///</summary>
    public class FreeTaskParser : TaskUnitParser
    {
        protected override object DoCreateObject()
        {
            return new FreeTask();
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            if (parser is UIParser)
            {
                // As in UserTaskParser, the UI child is parsed into the task's existing UI
                // instance.
                parser.Object = FreeTask.UI;
                return;
            }
            base.DoBeforeParseChildNode(node, parser);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            object o = parser.Object;
            // Only user, advance and back rules have lists here. Notice, trans and CC rules go to
            // the base hook.
            if (o is UserRule)
            {
                FreeTask.UserRules.Add((Rule)o);
            }
            else if (o is AdvanceRule)
            {
                FreeTask.AdvanceRules.Add((Rule)o);
            }
            else if (o is BackRule)
            {
                FreeTask.BackRules.Add((Rule)o);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // A disabled UI is not written.
            if (FreeTask.UI.Enabled) DoSerializeObject(FreeTask.UI);
            DoSerializeList(FreeTask.UserRules, "", false);
            DoSerializeList(FreeTask.AdvanceRules, "", false);
            DoSerializeList(FreeTask.BackRules, "", false);
        }

        public FreeTask FreeTask
        {
            get { return (FreeTask)Object; }
        }
    }
}
