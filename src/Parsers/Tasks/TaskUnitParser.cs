namespace VALRELIO.Workflow.Process.Parsers.Tasks
{
    using VALRELIO.Workflow.Process.Tasks;

    ///<summary>
    ///任务单元解析器虚类：the unit's content and the async flag.<see cref="TaskUnit"/>
    ///</summary>
    public abstract class TaskUnitParser : UnitParser
    {
        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            TaskUnit.Async = _content.GetAttributeBoolValue("async", TaskUnit.Async);
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            _content.SetAttributeBoolValue("async", TaskUnit.Async, false);
        }

        public TaskUnit TaskUnit
        {
            get { return (TaskUnit)Object; }
        }
    }
}
