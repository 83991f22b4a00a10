/*
 * Holds the time-limit and warning settings for a task, as fixed day/hour counts and as Limit and
 * Warning expressions. HaveLimit and HaveWarning report whether any of their settings is active.
 * Enabled follows HaveLimit only.
 */
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
	//时限
	public class Calendar :ValueChangedNotifier
	{
		/// <summary>
		/// Default mode string; it is stored and returned unchanged and not read elsewhere in this
		/// class.
		/// </summary>
		private string _mode = "5*8";
		private string _limitTime;	//xsd:time，时长限制，优先于day和hour两个属性。如2.5.3表示2天5小时30分钟
		private int _limitDay;	//xsd:unsignedShort，限制工作日数，优先于hour属性。如1.2，表示1个工作日2小时
		private int _limitHour;	//xsd:unsignedShort，限制工作小时数。
        private string _warningTime;	//xsd:time，预警时刻，继任环节（立即）的开始时间（唯一）或本环节（任务）最晚办结时刻。
		private int _warningDay;	//xsd:unsignedShort，提前到前几工作日进入预警。与warningHour二者缺省时，默认为限制前1小时进入预警。
		private int _warningHour;	//xsd:unsignedShort，提前小时进入。
		private Expression _limit = new Expression();//时限计算表达式
		private Expression _warning = new Expression();

        public Calendar()
        {
        }

        public string Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}
		
		public bool HaveLimit
		{
            // Non-zero LimitDay, non-zero LimitHour or an enabled Limit expression counts as a
            // limit; LimitTime does not take part.
            get { return _limitDay != 0 || _limitHour != 0 || _limit.Enabled; }
		}

		public string LimitTime
		{
			get { return _limitTime; }
			set { _limitTime = value; }
		}

		public int LimitDay
		{
			get { return _limitDay; }
			set { _limitDay = value; }
		}

		public int LimitHour
		{
			get { return _limitHour; }
			set { _limitHour = value; }
		}

		public bool HaveWarning
		{
			// Same test for the warning side; WarningTime does not take part.
			get { return _warningDay != 0 || _warningHour != 0 || _warning.Enabled; }
		}

		public string WarningTime
		{
			get { return _warningTime; }
			set { _warningTime = value; }
		}

		public int WarningDay
		{
			get { return _warningDay; }
			set { _warningDay = value; }
		}

		public int WarningHour
		{
			get { return _warningHour; }
			set { _warningHour = value; }
		}
        
		public Expression Limit { get { return _limit; } }
		public Expression Warning { get { return _warning; } }

        /// <summary>
        /// Depends on the limit only: WarningHour = 1 with no limit set gives HaveWarning true but
        /// Enabled false.
        /// </summary>
        public bool Enabled
        {
            get { return this.HaveLimit; }
        }
    }
}
