/*
 * Parsers that read Subscriber and EntityListener objects from XML and write them back, built on
 * ListenerParser's hooks. Each parser creates its object in DoCreateObject, and the typed property
 * casts Object back to that type. A child whose parser yields a ProcessOperation becomes the
 * listener's Operation, and any other child goes to the base hook. Subscriber also keeps a "ref"
 * attribute, which defaults to an empty string.
 */
namespace VALRELIO.Workflow.Process.Parsers
{
    using VALRELIO.Workflow.Process.Operations;

    ///<summary>
    ///订阅者解析器：a listener with the ref it subscribes to and the operation to run.
    ///<see cref="Subscriber"/>
    ///</summary>
    public class SubscriberParser : ListenerParser
    {
        protected override object DoCreateObject()
        {
            return new Subscriber();
        }

        protected override void DoParseAttribute()
        {
            base.DoParseAttribute();
            // Base attributes are read first. A missing "ref" attribute gives "" and not null.
            Subscriber.Ref = _content.GetAttributeStringValue("ref", "");
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // The write passes the same default that parsing uses.
            _content.SetAttributeStringValue("ref", Subscriber.Ref, "");
            // An operation is written as a child object only when one is set, so a subscriber
            // without one has no operation element.
            if (Subscriber.Operation != null) DoSerializeObject(Subscriber.Operation);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            // Each ProcessOperation child overwrites Operation, so with several such children the
            // last one parsed wins.
            if (parser.Object is ProcessOperation)
            {
                Subscriber.Operation = (ProcessOperation)parser.Object;
                // Returning here keeps the operation away from the base hook.
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public Subscriber Subscriber
        {
            // This relies on Object being the Subscriber made by DoCreateObject; any other object
            // makes the cast throw.
            get { return (Subscriber)Object; }
        }
    }

    ///<summary>
    ///对象事件解析器：a listener with the operation it runs.<see cref="EntityListener"/>
    ///</summary>
    public class EntityListenerParser : ListenerParser
    {
        protected override object DoCreateObject()
        {
            return new EntityListener();
        }

        protected override void DoSerialize()
        {
            base.DoSerialize();
            // As with Subscriber, the operation element is written only when an operation is set.
            if (EntityListener.Operation != null) DoSerializeObject(EntityListener.Operation);
        }

        protected override void DoAfterParseChildNode(IXMLNode node, IParser parser)
        {
            if (parser.Object is ProcessOperation)
            {
                // A later ProcessOperation child replaces an earlier one.
                EntityListener.Operation = (ProcessOperation)parser.Object;
                return;
            }
            base.DoAfterParseChildNode(node, parser);
        }

        public EntityListener EntityListener
        {
            get { return (EntityListener)Object; }
        }
    }
}
