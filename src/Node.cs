/*
 * Provides the base node of a process model. A node has an identity (code, names, description),
 * belongs to a container, and keeps lists of attributes, properties, listeners, subscribers,
 * triggers and entities. Lookups climb the container chain: Process finds the nearest enclosing
 * Process and caches it, FullCode prefixes the process code, and GetEntity returns the first
 * entity found going up. Subclasses hook handlers to actions from Init through AddListener or
 * AddInternalListener. GetValidatorNodeFullName builds the path that validators report by joining
 * owner paths with node names.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Common;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Handlers;

namespace VALRELIO.Workflow.Process
{
    using Attribute = VALRELIO.Workflow.Process.Common.Attribute;
    using Object = System.Object;


    public class Node : ValueChangedNotifier, INode
    {
        private Process _process = null;
        private NodeContainer _container = null;
        private string _code;
        private string _activityCode;
        private string _description;
        private MultiLangName _names = new MultiLangName();
        private ProcessList<Attribute> _attributes = new ProcessList<Attribute>(false);
        private ProcessList<Property> _properties = new ProcessList<Property>(false);
        private ProcessList<Listener> _listeners = new ProcessList<Listener>(false);
        private ProcessList<Subscriber> _subscribers = new ProcessList<Subscriber>(false);
        private ProcessList<Trigger> _triggers = new ProcessList<Trigger>(false);
        private ProcessList<Entity> _entities = new ProcessList<Entity>(false);
        
        /// <summary>
        /// Reports the names object and the lists as fields changed from null to their starting
        /// objects, each under its matching property name.
        /// </summary>
        public Node()
        {
            base.OnProcessObjectFieldChanged(null, _names, "Names");
            base.OnProcessObjectFieldChanged(null, _attributes, "Attributes");
            base.OnProcessObjectFieldChanged(null, _properties, "Properties");
            base.OnProcessObjectFieldChanged(null, _listeners, "Listeners");
            base.OnProcessObjectFieldChanged(null, _subscribers, "Subscribers");
            base.OnProcessObjectFieldChanged(null, _entities, "Entities");

            IgnoreObjectPathName = false;
        }
        /// <summary>
        /// Virtual so that subclasses can react to a new code; SubProcess copies it onto its Range.
        /// Setting the same code again returns early here, but an override that calls the base
        /// first still runs its own step even when the value is unchanged.
        /// </summary>
        protected virtual void DoSetCode(string value)
        {
            if (value == _code)
            {
                return;
            }
            _code = value;
        }
        [ProcessNotNullOrEmptyValidator(false)]
        public string Code 
        {
            get
            {
                return _code;
            }
            set
            {
                DoSetCode(value);
            }
        }
        public string ActivityCode
        {
            get
            {
                return _activityCode;
            }
            set
            {
                _activityCode = value;
            }
        }
        /// <summary>
        /// For a node whose process has code Order and whose own code is Approve, this gives
        /// Order.Approve. A process, or a node with no process found, gives its bare Code.
        /// </summary>
        protected virtual string DoGetFullCode()
        {
            if (this == Process)
            {
                return Code;
            }
            if (Process == null)
            {
                return Code;
            }
            return Process.Code + "." + Code;
        }
        public string FullCode 
        {
            get
            {
                return DoGetFullCode();
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// Walks outward. It returns the node itself if it is a Process, otherwise its container,
        /// otherwise each container's container in turn until one is a Process. A null link
        /// anywhere ends the walk with null.
        /// </summary>
        private Process DoGetProcess()
        {
            if (this is Process)
            {
                return (Process)this;
            }
            if (Container == null)
            {
                return null;
            }
            if (Container is Process)
            {
                return (Process)Container;
            }
            if (Container.Container == null)
            {
                return null;
            }
            NodeContainer container = Container.Container;
            while (container != null)
            {
                if (container is Process)
                {
                    return (Process)container;
                }
                container = container.Container;
            }
            return null;
        }
        public Process Process 
        {
            get
            {
                // The result is cached the first time it is read. A null result is looked up again
                // on the next read, and a new Container clears the cached Process.
                if (_process == null)
                {
                    _process = DoGetProcess();
                }
                return _process;
            }
        }
        /// <summary>
        /// Virtual so that SubProcess can pass the container on to its Range. Overrides should call
        /// the base so the cached process is dropped.
        /// </summary>
        protected virtual void SetContainer(NodeContainer value)
        {
            _container = value;
            _process = null;
        }
        public NodeContainer Container
        {
            get
            {
                return _container;
            }
            set
            {
                SetContainer(value);
            }
        }

        /// <summary>
        /// Read from Names rather than stored. There is no setter, so names are given through
        /// AddName.
        /// </summary>
        [ProcessNotNullOrEmptyValidator(false)]
        public string Name
        {
            get
            {
                return _names.GetValue("");
            }
        }
        public void AddName(Name name)
        {
            _names.AddObject(name);
        }
        [ProcessObjectValidator("", false)]
        public MultiLangName Names
        {
            get
            {
                return _names;
            }
        }

        /// <summary>
        /// Builds a listener marked Internal that runs one handler at the given phase of an action;
        /// before and after are the phases used across these classes. Every call adds a new
        /// listener and none are replaced.
        /// </summary>
        public void AddInternalListener(string action, string when, Handler handler)
        {
            Listener listener = new Listener();
            listener.Internal = true;
            listener.Action = action;
            listener.When = when;
            listener.AddHandler(handler);
            AddListener(listener);
        }
        public void AddListener(Listener listener)
        {
            _listeners.Add(listener);
        }
        /// <summary>
        /// Same as AddInternalListener, except that Internal is left at its default.
        /// </summary>
        public void AddListener(string action, string when, Handler handler)
        {
            Listener listener = new Listener();
            listener.Action = action;
            listener.When = when;
            listener.AddHandler(handler);
            AddListener(listener);
        }
        [ProcessListValidator(false)]
        public ProcessList<Listener> Listeners
        {
            get
            {
                return _listeners;
            }
        }

        public void AddSubscriber(Subscriber subscriber)
        {
            _subscribers.Add(subscriber);
        }
        [ProcessListValidator(false)]
        public ProcessList<Subscriber> Subscribers
        {
            get
            {
                return _subscribers;
            }
        }

        public void AddEntity(Entity entity)
        {
            _entities.Add(entity);
        }
        [ProcessListValidator(false)]
        public ProcessList<Entity> Entities
        {
            get
            {
                return _entities;
            }
        }
        public void AddAttribute(VALRELIO.Workflow.Process.Common.Attribute attribute)
        {
            _attributes.Add(attribute);
        }
        /// <summary>
        /// The validators check the list entries, and check that no two attributes share the same
        /// Name and Lang pair.
        /// </summary>
        [ProcessListValidator(false)]
        [ProcessListRepeatValidator(new string[] { "Name", "Lang"}, false)]
        public ProcessList<VALRELIO.Workflow.Process.Common.Attribute> Attributes
        {
            get
            {
                return _attributes;
            }
        }
        public void AddProperty(VALRELIO.Workflow.Process.Common.Property property)
        {
            _properties.Add(property);
        }
        /// <summary>
        /// Properties are checked for repeats by ID and by Name separately, and also by the
        /// property repeat validator.
        /// </summary>
        [ProcessListValidator(false)]
        [ProcessPropertyRepeatValidator(false)]
        [ProcessListRepeatValidator("ID", false)]
        [ProcessListRepeatValidator("Name", false)]
        public ProcessList<VALRELIO.Workflow.Process.Common.Property> Properties
        {
            get
            {
                return _properties;
            }
        }

        public void AddTrigger(Trigger trigger)
        {
            _triggers.Add(trigger);
        }
        public ProcessList<Trigger> Triggers
        {
            get
            {
                return _triggers;
            }
        }
        public virtual void Init()
        {
        }
        /// <summary>
        /// Empty at this level. Unit overrides it to collect catch events among its direct targets.
        /// </summary>
        public virtual void GetCatchers(string name, List<Node> nodes)
        {
        }
        /// <summary>
        /// Appends matching properties to the caller's list in declaration order without clearing
        /// it. A property marked both input and output is returned both here and by
        /// GetOutputProperties.
        /// </summary>
        public void GetInputProperties(List<Property> properties)
        {
            for (int i = 0; i < _properties.Count; i++)
            {
                if (_properties[i].IsInput)
                {
                    properties.Add(_properties[i]);
                }
            }
        }
        public void GetOutputProperties(List<Property> properties)
        {
            for (int i = 0; i < _properties.Count; i++)
            {
                if (_properties[i].IsOutput)
                {
                    properties.Add(_properties[i]);
                }
            }
        }
        public override string GetValidatorName()
        {
            return Name;
        }
        /// <summary>
        /// Joins the owner's path and this node's label with ProcessPath.ProcessPathSeparator. The
        /// label is Name, or Code when Name is empty, and is always empty for a Process, so a
        /// process adds nothing to the path. An empty label returns the owner path unchanged, and
        /// an empty owner path returns the label alone. Example: a node named Approve, owned by a
        /// subprocess named Review that the process owns, gives Review, the separator, then
        /// Approve.
        /// </summary>
        public override string GetValidatorNodeFullName()
        {
            string ownerFullName = "";
            // Comparing with Owner stops the recursion on a node that owns itself.
            if (Owner != null && !Object.Equals(this, Owner))
            {
                ownerFullName = Owner.GetValidatorNodeFullName();
            }
            string name = "";
            if (!(this is VALRELIO.Workflow.Process.Process))
            {
                name = string.IsNullOrEmpty(Name) ? Code : Name;
            }
            if (string.IsNullOrEmpty(name))
            {
                name = "";
            }
            
            if (!string.IsNullOrEmpty(ownerFullName))
            {
                if (name != "")
                {
                    ownerFullName = ownerFullName + ProcessPath.ProcessPathSeparator + name;
                }
            }
            else
            {
                ownerFullName = name;
            }
            return ownerFullName;
        }

        /// <summary>
        /// Returns the first entity of the nearest node that has any entities, starting with this
        /// node and walking up through Container. The walk ends with null at a node that has no
        /// container or whose container is itself.
        /// </summary>
        public Entity GetEntity()
        {
            Node node = this;
            while (node != null)
            {
                if (node.Entities.Count == 0)
                {
                    if (node.Container == node)
                    {
                        node = null;
                    }
                    else
                    {
                        node = node.Container;
                    }
                }
                else
                {
                    return node.Entities[0]; 
                }
            }
            return null;
        }
    }
}
