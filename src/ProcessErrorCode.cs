/*
 * Holds string constants used as process error codes. Each value joins a six-digit number and the
 * constant's own name with a "$", so NOT_FOUND_UNIT is "000001$NOT_FOUND_UNIT". The numbers rise
 * by one per constant in declaration order, from 000001 to 000010.
 */
namespace VALRELIO.Workflow.Process
{
    public static class ProcessErrorCode
    {
        public const string NOT_FOUND_UNIT = "000001$NOT_FOUND_UNIT";
        public const string NOT_FOUND_TRANSITION = "000002$NOT_FOUND_TRANSITION";
        public const string NOT_FOUND_INPUT = "000003$NOT_FOUND_INPUT";
        public const string NOT_FOUND_OUTPUT = "000004$NOT_FOUND_OUTPUT";
        public const string NOT_FOUND_FORK = "000005$NOT_FOUND_FORK";
        public const string UNKNOW_TAG = "000006$UNKNOW_TAG";
        public const string UNKNOW_TYPE = "000007$UNKNOW_TYPE";
        public const string UNKNOW_VOTE_TAG = "000008$UNKNOW_VOTE_TAG";
        public const string UNKNOW_EXECUTOR_TAG = "000009$UNKNOW_EXECUTOR_TAG";
        public const string UNKNOW_EXECUTOR_TYPE = "000010$UNKNOW_EXECUTOR_TYPE";
    }
}
