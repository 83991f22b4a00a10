using System;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Rules
{
    /// <summary>
    /// 投票规则
    /// </summary>
    public class VoteRule : Rule
    {
        private Vote _vote = new Vote();

        public VoteRule()
        {
            // Registers the initial vote so it is tracked from construction; the setter moves the
            // "Vote" link to a new vote.
            OnProcessObjectFieldChanged(null, _vote, "Vote");
        }

        #region VoteRule Process Object Properties

        [ProcessObjectValidator]
        public Vote Vote
        {
            get { return _vote; }
            set
            {
                if (object.Equals(value, _vote)) return;
                Vote oldValue = _vote;
                _vote = value;
                OnProcessObjectFieldChanged(oldValue, value, "Vote");
            }
        }

        #endregion
    }
}
