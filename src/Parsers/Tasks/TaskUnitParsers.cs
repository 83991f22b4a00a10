/*
 * Provides one parser per task kind, most of which only choose which task object to create and
 * inherit everything else. HandlerTaskParser stores a parsed Handler child on the task and writes
 * it back. The script and service parsers hand their task's existing Script or Service object to
 * the matching child parser, so it is filled in place. The service parser also collects
 * AdvanceRule children. Each serialization override calls the base serialization before adding its
 * own elements.
 */
using System;

using VALRELIO.Workflow.Process.Tasks;
using VALRELIO.Workflow.Process.Parsers.Common;
using VALRELIO.Workflow.Process.Rules;
using VALRELIO.Workflow.Process.Handlers;
using VALRELIO.Workflow.Process.Parsers.XML;

namespace VALRELIO.Workflow.Process.Parsers.Tasks
{
    public class BusinessRuleTaskParser : TaskUnitParser
    {
        protected override object DoCreateObject()
        {
            return new BusinessRuleTask();
        }
    }

    public class HandlerTaskParser : TaskUnitParser
    {
        protected override object DoCreateObject()
        {
            return new HandlerTask();
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // The handler is recognised by the parsed object's type, so the element name does not
            // matter; a second Handler child replaces the first.
            if (parser.Object is Handler)
            {
                HandlerTask.Handler = (Handler)parser.Object;
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // Script and service tasks share this parser but are not handler tasks.
            if (Object is HandlerTask && HandlerTask.Handler != null) DoSerializeObject(HandlerTask.Handler);
        }


        public HandlerTask HandlerTask
        {
            get { return (HandlerTask)_object; }
        }
    }

    /// <summary>
    /// Only the created object differs here; handler parsing and serialization come from
    /// HandlerTaskParser.
    /// </summary>
    public class ICUTaskParser : HandlerTaskParser
    {
        protected override object DoCreateObject()
        {
            return new ICUTask();
        }
    }

    public class MailTaskParser : HandlerTaskParser
    {
        protected override object DoCreateObject()
        {
            return new MailTask();
        }
    }

    public class MessageTaskParser : HandlerTaskParser
    {
        protected override object DoCreateObject()
        {
            return new MessageTask();
        }
    }

    public class ReceiveTaskParser : HandlerTaskParser
    {
        protected override object DoCreateObject()
        {
            return new ReceiveTask();
        }
    }

    public class ScriptTaskParser : HandlerTaskParser
    {
        protected override object DoCreateObject()
        {
            return new ScriptTask();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Matched by parser type, so whichever element a ScriptParser handles fills the task's
            // existing Script.
            if (parser is ScriptParser)
            {
                parser.Object = ScriptTask.Script;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            // The script is written every time, unlike the handler, which is skipped when null.
            DoSerializeObject(ScriptTask.Script, "");
        }

        public ScriptTask ScriptTask
        {
            get { return (ScriptTask)Object; }
        }
    }

    public class SendTaskParser : HandlerTaskParser
    {
        protected override object DoCreateObject()
        {
            return new SendTask();
        }
    }

    public class ServiceTaskParser : HandlerTaskParser
    {
        protected override object DoCreateObject()
        {
            return new ServiceTask();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
        }

        protected override void DoBeforeParseChildNode(IXMLNode node, IParser parser)
        {
            // Matched by parser type, so whichever element a ServiceParser handles fills the
            // task's existing Service.
            if (parser is ServiceParser)
            {
                parser.Object = ServiceTask.Service;
            }
            else
            {
                base.DoBeforeParseChildNode(node, parser);
            }
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Each child parsed into an AdvanceRule is appended, in the order the children reach
            // this method.
            if (parser.Object is AdvanceRule)
            {
                ServiceTask.AdvanceRules.Add((AdvanceRule)parser.Object);
            }
            else
            {
                base.DoAfterParseChildNode(node, parser);
            }
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();

            // Service is written before the advance rules, both after whatever the handler
            // serialization added.
            DoSerializeObject(ServiceTask.Service, "");
            DoSerializeList(ServiceTask.AdvanceRules, "", true);
        }

        public ServiceTask ServiceTask
        {
            get { return (ServiceTask)Object; }
        }
    }
}
