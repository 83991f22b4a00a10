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
        /// A missing attribute keeps the expression's current value, so a condition stays "true".
        /// </summary>
        protected override void DoParseAttribute()
        {
            Expression.Value = _content.GetAttributeStringValue("value", Expression.Value);
            Expression.Name = _content.GetAttributeStringValue("name", null);
            Expression.Lang = _content.GetAttributeStringValue("lang", Expression.Lang);
        }

        /// <summary>
        /// Name is written only where it differs from Value, which it falls back to.
        /// </summary>
        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("value", Expression.Value, "");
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
            base.DoParseAttribute();
            MultiInstance.ExecuteMode = _content.GetAttributeStringValue("executeMode", MultiInstance.ExecuteMode);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeStringValue("executeMode", MultiInstance.ExecuteMode, "");
        }

        public MultiInstance MultiInstance
        {
            get { return (MultiInstance)Object; }
        }
    }
}
