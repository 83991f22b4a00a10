/*
 * Holds the settings of one advance rule: a condition, multilingual error messages, a force flag,
 * three unit reference sets (predefined, jump and ad hoc), and flags for waiting on, joining or
 * cancelling parallel branches plus a cache-control flag. The constructor registers the default
 * condition and message collection through OnProcessObjectFieldChanged, and the AdvanceCondition
 * setter registers again whenever a different condition replaces the current one. The remaining
 * flags and unit sets are plain storage with no logic of their own.
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Rules
{
    /// <summary>
    /// 推进规则
    /// </summary>
    public class AdvanceRule : Rule
    {
        /// <summary>
        /// Defaults to the literal expression "true", so a new rule carries a condition before any
        /// is configured.
        /// </summary>
        private Condition _advanceCondition = new Condition("true");

        private MultiLangExpression _erroMessages = new MultiLangExpression();

        private Boolean _force = false;

        private UnitsRef _predefined = new UnitsRef();

        private UnitsRef _jump = new UnitsRef();

        private UnitsRef _adhoc = new UnitsRef();

        private bool _waitParallel = false;

        private bool _joinParallel = false;

        private bool _cancelParallel = false;

        private bool _cacheControl = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AdvanceRule()
        {
            // Both default children are reported with a null old value, the same call the setter
            // makes on replacement, so the initial objects are announced the same way later ones
            // are.
            OnProcessObjectFieldChanged(null, _advanceCondition, "AdvanceCondition");

            OnProcessObjectFieldChanged(null, _erroMessages, "ErrorMessages");
        }

        #region AdvanceRule Process Object Properties

        [ProcessObjectValidator]
        public Condition AdvanceCondition
        {
            get { return _advanceCondition; }
            set
            {
                // Assigning the instance already held is a no-op and reports no change.
                if (Equals(value, _advanceCondition))
                {
                    return;
                }

                Condition oldValue = _advanceCondition;
                _advanceCondition = value;
                OnProcessObjectFieldChanged(oldValue, value, "AdvanceCondition");
            }
        }

        /// <summary>
        /// Appends to the collection created with the rule; ErrorMessages has no setter, so that
        /// collection stays the one registered in the constructor.
        /// </summary>
        public void AddErrorMessage(Expression expr)
        {
            _erroMessages.AddObject(expr);
        }

        [ProcessObjectValidator]
        [AdvanceConditionErrorMessagesValidator]
        public MultiLangExpression ErrorMessages
        {
            get { return _erroMessages; }
        }

        public bool Force
        {
            get
            {
                return _force;
            }

            set
            {
                _force = value;
            }
        }

        public UnitsRef Adhoc
        {
            get
            {
                return _adhoc;
            }
        }

        public UnitsRef Jump
        {
            get
            {
                return _jump;
            }
        }

        public UnitsRef Predefined
        {
            get
            {
                return _predefined;
            }
        }

        public bool JoinParallel
        {
            get
            {
                return _joinParallel;
            }
            set
            {
                _joinParallel = value;
            }
        }

        public bool WaitParallel
        {
            get
            {
                return _waitParallel;
            }
            set
            {
                _waitParallel = value;
            }
        }

        public bool CancelParallel
        {
            get
            {
                return _cancelParallel;
            }
            set
            {
                _cancelParallel = value;
            }
        }

        public bool CacheControl
        {
            get
            {
                return _cacheControl;
            }
            set
            {
                _cacheControl = value;
            }
        }


        
        #endregion
    }
}
