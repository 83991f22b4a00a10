/*
 * Describes the rules applied before a process instance starts. It holds the notice topics and
 * body, a priority, extra instance attributes keyed by name, a Calendar, urgers and a predefined
 * unit list. The constructor reports four of the owned objects by name: PIAttributes, Calendar,
 * Predefined and Urgers. Topics, Content and Priority are not reported. CallActivityRule adds an
 * instance-count string.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
	//启动流程之前的规则
	public class StartRule : Rule
	{
		private MultiLangExpression _topics = new MultiLangExpression();//项目主送
		private MultiLangExpression _content = new MultiLangExpression();//项目通知正文
		private Expression _priority = new Expression();//优先级
		private ProcessDictionary<string, TaskAttribute> _piAttributes = new ProcessDictionary<string, TaskAttribute>();//流程实例时候的附加属性
		private Calendar _calendar = new Calendar();
        private ProcessList<Executor> _urgers = new ProcessList<Executor>();//催办执行人
		private UnitsRef _predefined = new UnitsRef();//预制用户列表

        public StartRule()
        {
            this.OnProcessObjectFieldChanged(null, _piAttributes, "PIAttributes");
            this.OnProcessObjectFieldChanged(null, _calendar, "Calendar");
            this.OnProcessObjectFieldChanged(null, _predefined, "Predefined");
            this.OnProcessObjectFieldChanged(null, _urgers, "Urgers");
        }

        [ProcessObjectValidator("")]
        public MultiLangExpression Topics
		{
			get { return _topics; }
		}

        [ProcessObjectValidator("")]
        public MultiLangExpression Content
		{
			get { return _content; }
		}

        public Expression Priority
		{
			get { return _priority; }
		}

        public void AddPIAttribute(TaskAttribute attribute)
		{
			// Keys the entry by attribute.Key, so the attribute needs its Key set before it is
			// added.
			_piAttributes.Add(attribute.Key, attribute);
		}

        [ObjectDictionaryValidator]
        public ProcessDictionary<string, TaskAttribute> PIAttributes
		{
			get { return _piAttributes; }
		}

        [ProcessObjectValidator("")]
        public Calendar Calendar
		{
			get { return _calendar; }
		}

        public void AddUrger(Executor value)
		{
			_urgers.Add(value);
		}

        [ProcessListValidator(false)]
        public ProcessList<Executor> Urgers
		{
			get { return _urgers; }
		}

        public UnitsRef Predefined
        {
            get { return _predefined; }
        }

        public string UrgerExpression
        {
            // Built from the current urger list on every read, so it reflects urgers added later
            // through AddUrger.
            get { return Executor.GetListExpression(_urgers); }
        }
	}

    public class CallActivityRule : StartRule
    {
        /// <summary>
        /// Kept as an unparsed string; nothing in this class evaluates it or fills in a default.
        /// </summary>
        private string _instnaces;//xsd:string，实例数(产生多个相同子流程实例），默认为1，条件表达式，执行滞后流程实例时通常用到的变量。
        public string Instnaces
        {
            get { return _instnaces; }
            set { _instnaces = value; }
        }
    }
}
