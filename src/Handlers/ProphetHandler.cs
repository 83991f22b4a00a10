namespace VALRELIO.Workflow.Process.Handlers
{
    /// <summary>
    /// 预咨询处理器
    /// </summary>
    public class ProphetHandler : Handler
    {
    }
}
