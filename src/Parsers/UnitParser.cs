/*
 * Adds multi-instance handling to node parsing: a child read by a MultiInstanceParser fills the
 * unit's own MultiInstance, which is written back only when enabled.
 */
using System;
using VALRELIO.Workflow.Process.Parsers;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Parsers.Common;

namespace VALRELIO.Workflow.Process.Parsers
{
    public abstract class UnitParser:NodeParser
    {
        public Unit Unit
        {
            get
            {
                return (Unit)Object;
            }
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            base.DoBeforeParseChildNode(node, parser);
            // Presetting the object makes the child parser fill Unit.MultiInstance in place
            // instead of creating a new one.
            if (parser is MultiInstanceParser)
            {
                parser.Object = Unit.MultiInstance;
            }
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            if (Unit.MultiInstance.Enabled)
            {
                // The element name comes from the factory, since none is given.
                DoSerializeObject(Unit.MultiInstance);
            }
        }

        public override void Clear()
        {
            base.Clear();
            Unit.MultiInstance.Clear();
        }
    }
}
