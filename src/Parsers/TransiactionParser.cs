/*
 * Reads and writes transitions between units, and sequence flows that add a priority and a
 * condition. Endpoints are stored as sourceRef and targetRef unit codes and are resolved only in
 * Init, through the container the transition belongs to. The source is assigned before the target.
 * Each assignment chooses between the plain setter and a set-only method, depending on whether the
 * two units already list each other.
 */
using System;
using System.Linq;

using VALRELIO.Workflow.Process.Parsers.XML;
using VALRELIO.Workflow.Process.Parsers.Common;

namespace VALRELIO.Workflow.Process.Parsers
{
    public class TransiactionParser : NodeParser
    {
        protected override object DoCreateObject()
        {
            return new Transition();
        }

        public override void Init()
        {
            // Missing refs become empty ids, and an end that cannot be resolved is assigned as
            // null through the plain setter.
            string sourceREF = _content.GetAttributeStringValue("sourceRef", "");
            string targetREF = _content.GetAttributeStringValue("targetRef", "");

            Unit s = Transition.Container.TryGetUnitByID(sourceREF, true);
            Unit t = Transition.Container.TryGetUnitByID(targetREF, true);

            // SetSourceOnly is used only when both ends resolve and the target already lists the
            // source among its InputUnits; e.g. s = A and t = B, with A in B.InputUnits, calls
            // SetSourceOnly(A), and every other case goes through the Source setter.
            if (s == null)
            {
                Transition.Source = s;
            }
            else if (t == null)
            {
                Transition.Source = s;
            }
            else if (t.InputUnits.Contains(s))
            {
                Transition.SetSourceOnly(s);
            }
            else
            {
                Transition.Source = s;
            }

            // This check runs after the source is assigned, so it sees any change that assignment
            // made to s.OutputUnits; if B is listed there, SetTargetOnly(B) is used.
            if (t == null)
            {
                Transition.Target = t;
            }
            else if (s == null)
            {
                Transition.Target = t;
            }
            else if (s.OutputUnits.Contains(t))
            {
                Transition.SetTargetOnly(t);
            }
            else
            {
                Transition.Target = t;
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            // The codes written here are what Init later looks up as ids; a null end simply gets
            // no attribute.
            if (Transition.Source != null) _content.SetAttributeStringValue("sourceRef", Transition.Source.Code, "");
            if (Transition.Target != null) _content.SetAttributeStringValue("targetRef", Transition.Target.Code, "");


        }

       
        public Transition Transition
        {
            get { return (Transition)Object; }
        }
    }

    public class SequenceFlowParser : TransiactionParser
    {
        protected override object DoCreateObject()
        {
            return new SequenceFlow();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();

            // A missing priority yields 0 rather than keeping the current value, and a non-numeric
            // one makes int.Parse throw.
            SequenceFlow.Priority = _content.GetAttributeIntValue("priority", 0);
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            if (node.GetName().Equals("condition"))
            {
                parser.Object = SequenceFlow.Condition;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            _content.SetAttributeIntValue("priority", SequenceFlow.Priority, 0);

            // The condition element is written only when enabled, while parsing always fills the
            // existing Condition object through DoBeforeParseChildNode.
            if(SequenceFlow.Condition.Enabled) DoSerializeObject(SequenceFlow.Condition, "condition");
        }

        /// <summary>
        /// Condition belongs to the flow and is filled in place during parsing, so it is reset
        /// explicitly here.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            SequenceFlow.Condition.Clear();
        }

        public SequenceFlow SequenceFlow
        {
            get { return (SequenceFlow)_object; }
        }
    }
}
