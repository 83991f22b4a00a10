/*
 * Abstract parsers shared by every rule kind, stacked in three layers: RuleParser for id, name and
 * condition, BaseUserRuleParser for executors, texts and user-facing parts, and
 * BaseUserRuleParser2 for the judging modes and the calendar. Each override calls its base first,
 * so attributes and children are read and written from the root layer outward. Members the rule
 * already holds are handed to the child parser in DoBeforeParseChildNode to be filled in place,
 * while list and dictionary members are collected in DoAfterParseChildNode once the child is
 * parsed. Clear empties both kinds.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Parsers.Common;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    /// <summary>
    /// 规则解析器虚类：id, name and the "condition" child, which fills the rule's own Condition.
    /// </summary>
    public abstract class RuleParser : ParserImpl
    {
        /// <summary>
        /// Does not call base. A missing id or name becomes the empty string instead of keeping the
        /// object's earlier value, unlike most attributes read in the subclasses.
        /// </summary>
        protected override void DoParseAttribute()
        {
            Rule.ID = _content.GetAttributeStringValue("id", "");
            Rule.Name = _content.GetAttributeStringValue("name", "");
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Matched by element name, so only a child named exactly "condition" fills the rule's
            // own Condition; other condition names such as "advanceCondition" are left to subclass
            // overrides, which check before calling this.
            if (node.GetName().Equals("condition"))
            {
                parser.Object = Rule.Condition;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("id", Rule.ID, "");
            _content.SetAttributeStringValue("name", Rule.Name, "");
            // A condition left at "true" is not written, so it reads back as the default.
            if (Rule.Condition.Enabled) DoSerializeObject(Rule.Condition, "condition");
        }

        public override void Clear()
        {
            base.Clear();
            // Only the in-place Condition is emptied here; id and name are left for the next
            // DoParseAttribute to overwrite.
            Rule.Condition.Clear();
        }

        public Rule Rule
        {
            // Casts the parsed object, so on a parser whose object is not a Rule this throws
            // InvalidCastException.
            get { return (Rule)_object; }
        }
    }

    /// <summary>
    /// 用户规则解析器虚类：topics, content and priority as in a start rule, the executors and their
    /// ranges, the UI filled in place, the operates, the tips and the task attributes.
    /// </summary>
    public abstract class BaseUserRuleParser : RuleParser
    {
        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // ExecutorCount keeps its current value when the attribute is missing, but
            // Priority.Value is reset to the empty string.
            BaseUserRule.ExecutorCount = _content.GetAttributeIntValue("executorCount", BaseUserRule.ExecutorCount);
            BaseUserRule.Priority.Value = _content.GetAttributeStringValue("priority", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeIntValue("executorCount", BaseUserRule.ExecutorCount, 0);
            // Topics and content are written as repeated elements named "topics" and "content".
            // The factory aliases both names to ExpressionParser, so reading them back builds
            // expressions for DoAfterParseChildNode to collect.
            DoSerializeDinctionary(BaseUserRule.Topics.Values, "topics", true);
            DoSerializeDinctionary(BaseUserRule.Content.Values, "content", true);
            if (BaseUserRule.Priority.Enabled) DoSerializeObject(BaseUserRule.Priority, "priority");
            // Executors and their ranges are both Executor lists, told apart by element name.
            DoSerializeList(BaseUserRule.Executors, "executor", true);
            // "executorRange" is an alias of ExecutorParser, so reading it back builds an executor
            // that DoAfterParseChildNode then routes by name.
            DoSerializeList(BaseUserRule.ExecutorRanges, "executorRange", true);
            if (BaseUserRule.UI.Enabled) DoSerializeObject(BaseUserRule.UI, "");
            DoSerializeList(BaseUserRule.Operates, "", true);
            if (BaseUserRule.Tips.Enabled) DoSerializeObject(BaseUserRule.Tips, "tips");
            DoSerializeDinctionary(BaseUserRule.TaskAttributes, "", true);
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Checked by parser type rather than element name, so any element that builds a
            // UIParser fills the rule's own UI.
            if (parser is UIParser)
            {
                parser.Object = BaseUserRule.UI;
            }
            else if (node.GetName().Equals("priority"))
            {
                parser.Object = BaseUserRule.Priority;
            }
            else if (node.GetName().Equals("tips"))
            {
                parser.Object = BaseUserRule.Tips;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Type checks come first because task attributes and operates each have one target.
            // Executors and expressions come next by element name, since the same type goes to
            // different members depending on the element it came from.
            if (parser.Object is TaskAttribute)
            {
                BaseUserRule.AddTaskAttribute((TaskAttribute)parser.Object);
            }
            else if (parser.Object is Operate)
            {
                BaseUserRule.Operates.Add((Operate)parser.Object);
            }
            else if (node.GetName().Equals("topics"))
            {
                // The cast relies on the "topics" name having built an ExpressionParser, as the
                // factory alias does; "content" below relies on the same.
                BaseUserRule.Topics.AddObject((Expression)parser.Object);
            }
            else if (node.GetName().Equals("content"))
            {
                BaseUserRule.Content.AddObject((Expression)parser.Object);
            }
            else if (node.GetName().Equals("executor"))
            {
                BaseUserRule.AddExecutor((Executor)parser.Object);
            }
            else if (node.GetName().Equals("executorRange"))
            {
                BaseUserRule.AddExecutorRange((Executor)parser.Object);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        /// <summary>
        /// base.Clear runs first so the condition is emptied too. The in-place members are cleared
        /// rather than replaced, so the objects handed to child parsers remain the ones the rule
        /// holds.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            BaseUserRule.Topics.Values.Clear();
            BaseUserRule.Content.Values.Clear();
            BaseUserRule.Priority.Clear();
            BaseUserRule.Executors.Clear();
            BaseUserRule.ExecutorRanges.Clear();
            BaseUserRule.UI.Clear();
            BaseUserRule.Operates.Clear();
            BaseUserRule.Tips.Clear();
            BaseUserRule.TaskAttributes.Clear();
        }

        public BaseUserRule BaseUserRule
        {
            get { return (BaseUserRule)_object; }
        }
    }

    /// <summary>
    /// 判定规则解析器虚类：the execute and preempt modes, the finish rate and the calendar.
    /// </summary>
    public abstract class BaseUserRuleParser2 : BaseUserRuleParser
    {
        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // All three keep the object's current value when their attribute is absent.
            BaseUserRule2.ExecuteMode = _content.GetAttributeStringValue("executeMode", BaseUserRule2.ExecuteMode);
            BaseUserRule2.PreemptMode = _content.GetAttributeStringValue("preemptMode", BaseUserRule2.PreemptMode);
            BaseUserRule2.FinishRage = _content.GetAttributeIntValue("finishRage", BaseUserRule2.FinishRage);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("executeMode", BaseUserRule2.ExecuteMode, "paralle");
            _content.SetAttributeStringValue("preemptMode", BaseUserRule2.PreemptMode, "open");
            _content.SetAttributeIntValue("finishRage", BaseUserRule2.FinishRage, 100);
            if (BaseUserRule2.Calendar.Enabled) DoSerializeObject(BaseUserRule2.Calendar, "");
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Matched by parser type like the UI, so the rule's own Calendar is filled instead of
            // a new one being made.
            if (parser is CalendarParser)
            {
                parser.Object = BaseUserRule2.Calendar;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        public BaseUserRule2 BaseUserRule2
        {
            get { return (BaseUserRule2)_object; }
        }
    }
}
