/*
 * Parses expressions and three kinds built on them. ExpressionParser reads value, name and lang.
 * MultiInstanceParser, ConditionParser and ExecutorParser each call the base read and write first,
 * then add an execute mode or a list of child items, so the base attributes always come before
 * their extras. ConditionItemParser stands alone and reads seven string attributes of one
 * condition term.
 */
namespace VALRELIO.Workflow.Process.Parsers.Common
{
    using VALRELIO.Workflow.Process.Common;

    ///<summary>
    ///表达式解析器：value, name and lang. The element name says what the expression is for
    ///(topics, content, priority, calledElement, ...).<see cref="Expression"/>
    ///</summary>
    public class ExpressionParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new Expression();
        }

        /// <summary>
        /// A missing value keeps the expression's current one, so a condition stays "true".
        /// </summary>
        protected override void DoParseAttribute()
        {
            Expression.Value = _content.GetAttributeStringValue("value", Expression.Value);
            // Unlike value, a missing name falls back to null rather than to the current name.
            // Lang falls back to empty.
            Expression.Name = _content.GetAttributeStringValue("name", null);
            Expression.Lang = _content.GetAttributeStringValue("lang", "");
        }

        /// <summary>
        /// Name is written only where it differs from Value, which it falls back to.
        /// </summary>
        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("value", Expression.Value, "");
            // When Value is null, the empty string is the default compared against.
            _content.SetAttributeStringValue("name", Expression.Name, Expression.Value ?? "");
            _content.SetAttributeStringValue("lang", Expression.Lang, "");
        }

        public Expression Expression
        {
            get { return (Expression)Object; }
        }
    }

    ///<summary>
    ///多实例解析器：the expression and its execute mode.<see cref="MultiInstance"/>
    ///</summary>
    public class MultiInstanceParser : ExpressionParser
    {
        protected override object DoCreateObject()
        {
            return new MultiInstance();
        }

        protected override void DoParseAttribute()
        {
            // The base reads value, name and lang before the execute mode. The execute mode falls
            // back to the current mode.
            base.DoParseAttribute();
            MultiInstance.ExecuteMode = _content.GetAttributeStringValue("executeMode", MultiInstance.ExecuteMode);
        }

        protected override void DoSerialize()
        {
            // executeMode is written after the expression attributes, with empty as its default.
            base.DoSerialize();
            _content.SetAttributeStringValue("executeMode", MultiInstance.ExecuteMode, "");
        }

        public MultiInstance MultiInstance
        {
            get { return (MultiInstance)Object; }
        }
    }

    ///<summary>
    ///条件解析器：an expression with its condition items.<see cref="Condition"/>
    ///</summary>
    public class ConditionParser : ExpressionParser
    {
        protected override object DoCreateObject()
        {
            return new Condition();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // Items are written after the expression attributes, in list order.
            this.DoSerializeList<ConditionItem>(Condition.Items, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Only ConditionItem objects join the list. Other children go to the base hook.
            if (parser.Object is ConditionItem)
            {
                Condition.Items.Add((ConditionItem)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public override void Clear()
        {
            base.Clear();
            // Items are emptied after the base clear, through the Condition property, so Object
            // must still hold the condition at that point.
            Condition.Items.Clear();
        }

        public Condition Condition
        {
            get { return (Condition)Object; }
        }
    }

    ///<summary>
    ///执行者解析器：an expression with its executor parameters.<see cref="Executor"/>
    ///</summary>
    public class ExecutorParser : ExpressionParser
    {
        protected override object DoCreateObject()
        {
            return new Executor();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            this.DoSerializeList<ExecutorParameter>(Executor.Parameters, "", true);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Only executor parameters are taken. ServiceParameter and SignalParameter children
            // come from sibling parsers of the same base, and they fall through to the base hook.
            if (parser.Object is ExecutorParameter)
            {
                // Parameters go through Executor.AddParameter rather than a direct list add. Clear
                // and serialization both work on the Parameters list.
                Executor.AddParameter((ExecutorParameter)parser.Object);
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public override void Clear()
        {
            base.Clear();
            Executor.Parameters.Clear();
        }

        public Executor Executor
        {
            get { return (Executor)Object; }
        }
    }

    ///<summary>
    ///条件项解析器：brackets, source, operator, value and logic.<see cref="ConditionItem"/>
    ///</summary>
    public class ConditionItemParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new ConditionItem();
        }

        protected override void DoParseAttribute()
        {
            // Every attribute falls back to empty rather than to its current value, so parsing
            // into an existing item overwrites all seven fields.
            ConditionItem.BeforeSymbol = _content.GetAttributeStringValue("beforeSymbol", "");
            ConditionItem.Source = _content.GetAttributeStringValue("source", "");
            ConditionItem.SourceName = _content.GetAttributeStringValue("sourceName", "");
            ConditionItem.Operator = _content.GetAttributeStringValue("operator", "");
            ConditionItem.Value = _content.GetAttributeStringValue("value", "");
            ConditionItem.AfterSymbol = _content.GetAttributeStringValue("afterSymbol", "");
            ConditionItem.Logic = _content.GetAttributeStringValue("logic", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // Attributes are written in the same order they are read, each with an empty default.
            _content.SetAttributeStringValue("beforeSymbol", ConditionItem.BeforeSymbol, "");
            _content.SetAttributeStringValue("source", ConditionItem.Source, "");
            _content.SetAttributeStringValue("sourceName", ConditionItem.SourceName, "");
            _content.SetAttributeStringValue("operator", ConditionItem.Operator, "");
            _content.SetAttributeStringValue("value", ConditionItem.Value, "");
            _content.SetAttributeStringValue("afterSymbol", ConditionItem.AfterSymbol, "");
            _content.SetAttributeStringValue("logic", ConditionItem.Logic, "");
        }

        public ConditionItem ConditionItem
        {
            get { return (ConditionItem)Object; }
        }
    }
}
