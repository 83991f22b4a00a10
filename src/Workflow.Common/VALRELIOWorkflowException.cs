using System;

namespace VALRELIO.Workflow.Common
{
    /// <summary>
    /// 工作流异常基类：the message names the prefix of the part that raised it, the error code and
    /// its parameters, e.g. "PROCESS 000001$NOT_FOUND_UNIT: X".
    /// </summary>
    public abstract class VALRELIOWorkflowException : Exception
    {
        private string _errorCode;
        private object[] _parameters;

        protected VALRELIOWorkflowException(string errorCode, params object[] parameters)
        {
            _errorCode = errorCode;
            _parameters = parameters ?? new object[0];
        }

        protected VALRELIOWorkflowException(Exception innerException, string errorCode, params object[] parameters)
            : base(null, innerException)
        {
            _errorCode = errorCode;
            _parameters = parameters ?? new object[0];
        }

        protected abstract string ErrorCodePrefix { get; }

        public override string Message
        {
            get { return ErrorCodePrefix + " " + _errorCode + ": " + string.Join(", ", _parameters); }
        }
    }
}
