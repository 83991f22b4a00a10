/*
 * Maps a time-limit object to and from XML: seven plain attributes, plus nested "limit" and
 * "warning" expressions that are filled in place rather than created anew. Attribute reads pass
 * the object's current values as fallbacks, and writes pass fixed defaults.
 */
namespace VALRELIO.Workflow.Process.Parsers.Common
{
    using VALRELIO.Workflow.Process.Common;
    using VALRELIO.Workflow.Process.Rules;

    ///<summary>
    ///时限解析器：mode, the limit and warning times, days and hours, and the "limit" and
    ///"warning" expressions filled in place.<see cref="Calendar"/>
    ///</summary>
    public class CalendarParser : ParserImpl
    {
        protected override object DoCreateObject()
        {
            return new Calendar();
        }

        protected override void DoParseAttribute()
        {
            Calendar.Mode = _content.GetAttributeStringValue("mode", Calendar.Mode);
            Calendar.LimitTime = _content.GetAttributeStringValue("limitTime", Calendar.LimitTime);
            // Day and hour counts are read as integers. Times and the mode are read as strings.
            Calendar.LimitDay = _content.GetAttributeIntValue("limitDay", Calendar.LimitDay);
            Calendar.LimitHour = _content.GetAttributeIntValue("limitHour", Calendar.LimitHour);
            Calendar.WarningTime = _content.GetAttributeStringValue("warningTime", Calendar.WarningTime);
            Calendar.WarningDay = _content.GetAttributeIntValue("warningDay", Calendar.WarningDay);
            Calendar.WarningHour = _content.GetAttributeIntValue("warningHour", Calendar.WarningHour);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // The write default for mode is the literal "5*8", but the read falls back to the
            // object's current mode. The two defaults agree only if a new Calendar starts with
            // that mode. Integers default to 0 and strings to empty.
            _content.SetAttributeStringValue("mode", Calendar.Mode, "5*8");
            _content.SetAttributeStringValue("limitTime", Calendar.LimitTime, "");
            _content.SetAttributeIntValue("limitDay", Calendar.LimitDay, 0);
            _content.SetAttributeIntValue("limitHour", Calendar.LimitHour, 0);
            _content.SetAttributeStringValue("warningTime", Calendar.WarningTime, "");
            _content.SetAttributeIntValue("warningDay", Calendar.WarningDay, 0);
            _content.SetAttributeIntValue("warningHour", Calendar.WarningHour, 0);
            // Each expression is written only when enabled, and only after all seven attributes.
            if (Calendar.Limit.Enabled) DoSerializeObject(Calendar.Limit, "limit");
            if (Calendar.Warning.Enabled) DoSerializeObject(Calendar.Warning, "warning");
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Element names are compared exactly and case-sensitively. Any other child element
            // goes to the base hook.
            if (node.GetName().Equals("limit"))
            {
                parser.Object = Calendar.Limit;
                return;
            }
            if (node.GetName().Equals("warning"))
            {
                parser.Object = Calendar.Warning;
                return;
            }
            base.DoBeforeParseChildNode(node, parser);
        }

        public Calendar Calendar
        {
            get { return (Calendar)Object; }
        }
    }
}
