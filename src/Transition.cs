/*
 * Transition connects a source unit to a target unit and keeps both ends in step. Assigning Source
 * or Target removes this transition from the old unit's output or input list, stores the new unit,
 * then adds the transition to that unit's list. SetSourceOnly and SetTargetOnly change only the
 * field and leave the units' lists alone. SourceID and TargetID expose each end's Code for the
 * validators attached to them.
 */
using System.Diagnostics;
using System.Xml.Serialization;

using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process
{
    public class Transition : Node
    {
        #region private Fields...
        private Unit _source;
        private Unit _target;
        #endregion

        #region 内部方法...

        /// <summary>
        /// Assigning the current source returns early, so no unit is detached and reattached. The
        /// old unit is detached before the field changes. Assigning null only detaches.
        /// </summary>
        protected virtual void DoSetSource(Unit value)
        {
            if (_source == value)
                return;

            // 断开前一个 Source
            if (_source != null)
            {
                _source.RemoveOutputTransition(this);
            }

            _source = value;

            // 设置新的Source
            if (value != null)
            {
                value.AddOutputTransition(this);
            }
        }

        #endregion

        #region public 方法...
        /// <summary>
        /// The unit's output list is not updated. A later assignment through Source will still call
        /// RemoveOutputTransition on whatever unit is stored here.
        /// </summary>
        public void SetSourceOnly(Unit value)
        {
            _source = value;
        }

        #endregion
        #region public 属性...

        // 源单元
        public Unit Source
        {
            get { return _source; }
            set
            {
                DoSetSource(value);
            }
        }

        /// <summary>
        /// Stores the target without calling AddInputTransition or RemoveInputTransition on any
        /// unit.
        /// </summary>
        public void SetTargetOnly(Unit value)
        {
            _target = value;
        }

        /// <summary>
        /// Mirrors DoSetSource for the input side: an unchanged value returns early, the old target
        /// drops this transition from its inputs, then the new target adds it.
        /// </summary>
        protected virtual void DoSetTarget(Unit value)
        {
            if (_target == value)
                return;

            // 断开前一个Target
            if (_target != null)
            {
                _target.RemoveInputTransition(this);
            }

            _target = value;

            //设置新的Target
            if (value != null)
            {
                value.AddInputTransition(this);
            }
        }

        // 目标单元
        public Unit Target
        {
            get { return _target; }
            set
            {
                DoSetTarget(value);
            }
        }

        //从A->B和从B->A，需要特殊处理，这种情况报错，从而过滤流程图中不合法的连线
        [ProcessNotNullOrEmptyValidatorAttribute]
        [SameValueOrNotValidatorAttribute("SourceID", "TargetID", SameValueType.NotSame, false, true)]
        public string SourceID
        {
            // Null when there is no source. The SameValueOrNot attribute above is configured with
            // NotSame, nullIsSame false and needGetTarget true, comparing SourceID with TargetID.
            get { return Source == null ? null : Source.Code; }
        }

        [ProcessNotNullOrEmptyValidatorAttribute]
        public string TargetID
        {
            // Null when there is no target; otherwise the target unit's Code.
            get { return Target == null ? null : Target.Code; }
        }

        public override string GetValidatorNodeFullName()
        {
            string ownerFullName = "";
            // Returns the owner's validator name, or an empty string when there is no owner or the
            // owner is this object. The self check stops the call from recursing into itself.
            if (Owner != null && !Equals(this, Owner))
                ownerFullName = Owner.GetValidatorNodeFullName();
            return ownerFullName;
        }

        #region 父类属性处理 ...

        /// <summary>
        /// 名称
        /// </summary>
        public new string Name
        {
            // Name is read-only here and returns base.Name unchanged.
            get { return base.Name; }
        }
        #endregion
        #endregion
    }
}
