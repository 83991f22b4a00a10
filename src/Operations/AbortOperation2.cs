/*
 * Builds the same "abort" expression as AbortOperation but derives directly from ProcessOperation,
 * so it carries no unit fields.
 */
namespace VALRELIO.Workflow.Process.Operations
{
    public class AbortOperation2 : ProcessOperation
    {
        public AbortOperation2()
        {
            _name = "abort";
        }

        protected override string DoGetExpression()
        {
            return string.Format("abort={0}@null@{1}", ProcessIDExpression, DataExpression);
        }
    }
}
