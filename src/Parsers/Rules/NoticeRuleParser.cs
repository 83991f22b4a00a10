/*
 * Extends the shared user-rule parsing with a single when attribute, which is kept on the rule
 * when absent and written out only when non-empty.
 */
using VALRELIO.Workflow.Process.Rules;

namespace VALRELIO.Workflow.Process.Parsers.Rules
{
    public class NoticeRuleParser :BaseUserRuleParser
    {
        protected override object DoCreateObject()
        {
            return new NoticeRule();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            NoticeRule.When = _content.GetAttributeStringValue("when", NoticeRule.When);

        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeStringValue("when", NoticeRule.When, "");
        }

        public NoticeRule NoticeRule
        {
            get { return (NoticeRule)_object; }
        }
    }
}
