/*
 * SequenceFlow is a transition carrying a Condition object and an integer priority. The condition
 * is created once with the expression "true" and reported to the field-change hook in the
 * constructor. It is exposed read-only, so callers change it in place instead of replacing it.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using VALRELIO.Workflow.Process.Activities;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// 通过顺序流，活动之间在一个流程实例中彼此联系。顺序流是一个阴影线，指向他联系的活动的流向。一个源活动的外出顺序流可以有一个条件。
    /// 条件必须计算为布尔值，当条件的计算结果为真时，顺序流被选择来在操作中的下一个活动继续。如果是任何外出顺序流没有一个条件，这就意味着这些顺序流的条件缺省值是总计算为真的。所有的外出顺序流的条件将在同期中演算；条件所有计算结果为真的那些顺序流都会被选择，这意味着一个活动完成后执行会产生一个以上的新线索。
    /// 一个顺序流在XPDL中并没有词汇的语义。
    /// </summary>
    public class SequenceFlow : Transition
    {
        #region private Fields...

        //条件
        private Condition condition = new Condition("true");

        /// <summary>
        /// Defaults to 0 and is stored as given, with no range check.
        /// </summary>
        private int _priority = 0;

        #endregion

        #region public 属性...

        public SequenceFlow()
        {
            // The condition object is reported under the name "Condition" with null as the old
            // value. Since the field is never reassigned, one call is enough.
            OnProcessObjectFieldChanged(null, condition, "Condition");
        }

        /// <summary>
        /// 条件
        /// </summary>
        [ProcessObjectValidatorAttribute]
        public Condition Condition
        {
            get { return condition; }
        }


        /// <summary>
        /// scirpttask节点中多条线的优先级
        /// </summary>
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        #endregion
    }
}
