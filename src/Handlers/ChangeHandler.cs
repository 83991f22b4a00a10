namespace VALRELIO.Workflow.Process.Handlers
{
    /// <summary>
    /// 状态变更栏截，此栏截在任务的状态变更时触发
    /// </summary>
    public class ChangeHandler : Handler { }

}
