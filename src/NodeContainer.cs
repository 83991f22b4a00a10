/*
 * Keeps a node's children in a dictionary keyed by each child's Code and finds them by ID and
 * type. A lookup checks this level first and, if allowed, then asks each nested INodeContainer in
 * turn, which searches its own subtree the same way. Collection, Init and catcher search walk the
 * direct children through DelegateNode; Init reaches deeper levels through each child's own Init,
 * and the collectors recurse only when asked. A child is keyed by the Code it had when added, so
 * that Code must be set before AddNode.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Process.Events;

namespace VALRELIO.Workflow.Process
{
    public class NodeContainer : Node, INodeContainer
    {
        ProcessDictionary<string, Node> _nodes = new ProcessDictionary<string, Node>(false);

        public NodeContainer()
        {
            // The dictionary is reported as this node's Nodes value as soon as it exists.
            this.OnProcessObjectFieldChanged(null, _nodes,"Nodes");
        }

        /// <summary>
        /// Points the node's Container at this container when it is not already, then stores it
        /// under its current Code; both paths end in the same Add.
        /// </summary>
        public void AddNode(Node node)
        {
            if (node.Container == this)
            {
                _nodes.Add(node.Code, node);
            }
            else
            {
                node.Container = this;
                _nodes.Add(node.Code, node);
            }
        }

        /// <summary>
        /// Removes by the node's current Code, so that Code must still match the key it was added
        /// under.
        /// </summary>
        public void RemoveNode(Node node)
        {
            _nodes.Remove(node.Code);
        }

        [ObjectDictionaryValidator]
        [ProcessListStartRepeatValidator(false)]
        public ProcessDictionary<string, Node> Nodes
        {
            get
            {
                return _nodes;
            }
        }

        /// <summary>
        /// A node found under the ID but of another type counts as a miss, so TryGetNodeByID goes
        /// on to nested containers; a Unit under "A" does not stop a search for a Transition "A"
        /// deeper down.
        /// </summary>
        private bool DoTryGetNodeByID<T>(string id, out Node node) where T : Node
        {
            if (this.Nodes.TryGetValue(id, out node))
            {
                if (node is T)
                {
                    return true;
                }
                else
                {
                    node = null;
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Asks each direct child that implements INodeContainer, in dictionary order, for the ID
        /// with nested search on, and returns the first hit.
        /// </summary>
        private bool DoTryGetNodeByIDInChildren<T>(string id, out Node node) where T : Node
        {
            foreach (var de in this.Nodes)
            {
                if (de.Value is INodeContainer)
                {
                    INodeContainer nodeContainer = (INodeContainer)de.Value;
                    Node result = nodeContainer.TryGetNodeByID<T>(id, true);
                    if (result != null)
                    {
                        node = result;
                        return true;
                    }
                }
            }
            node = null;
            return false;
        }

        /// <summary>
        /// Returns null instead of throwing; with includeNodes false only direct children are
        /// checked.
        /// </summary>
        public T TryGetNodeByID<T>(string id, bool includeNodes = true) where T : Node
        {
            Node temp = null;
            if (this.DoTryGetNodeByID<T>(id, out temp))
            {
                return (T)temp;
            }
            if (includeNodes)
            {
                if (this.DoTryGetNodeByIDInChildren<T>(id, out temp))
                {
                    return (T)temp;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public T GetNodeByID<T>(string id, bool includeNodes = true) where T : Node
        {
            T result = this.TryGetNodeByID<T>(id,includeNodes);
            if (result == null)
            {
                // The same not-found message key is used whatever type T is.
                throw new VALRELIOProcessException("000001$NOT_FOUND_UNIT", id);
            }
            return result;
        }

        public Unit TryGetUnitByID(string id, bool includeNodes = true)
        {
            return this.TryGetNodeByID<Unit>(id, includeNodes);
        }

        public Unit GetUnitByID(string id, bool includeNodes = true)
        {
            return this.GetNodeByID<Unit>(id, includeNodes);
        }

        public Transition TryGetTransitionByID(string id, bool includeNodes = true)
        {
            return this.TryGetNodeByID<Transition>(id, includeNodes);
        }

        public Transition GetTransitionByID(string id, bool includeNodes = true)
        {
            return this.GetNodeByID<Transition>(id, includeNodes);
        }

        public SequenceFlow TryGetSequenceFlowByID(string id, bool inTree = true)
        {
            return this.TryGetNodeByID<SequenceFlow>(id, inTree);
        }

        public SequenceFlow GetSequenceFlowByID(string id, bool inTree = true)
        {
            return this.GetNodeByID<SequenceFlow>(id, inTree);
        }

        /// <summary>
        /// Calls the delegate once per direct child only; nested containers are not visited here.
        /// </summary>
        public void DelegateNode(NodeDelegate dgt)
        {
            foreach (var de in _nodes)
            {
                dgt(de.Value);
            }
        }

        public List<Unit> GetSelfUnits()
        {
            List<Unit> result = new List<Unit>();
            GetUnits(result, false);
            return result;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it; with include set, a nested
        /// NodeContainer's units follow right after it, depth first, so a container that is itself
        /// a Unit comes before its descendants.
        /// </summary>
        public void GetUnits(List<Unit> units, bool include = false)
        {
            NodeDelegate dlgt = delegate(Node node)
            {
                if (node is Unit)
                {
                    units.Add((Unit)node);
                }
                if (include && node is NodeContainer)
                {
                    ((NodeContainer)node).GetUnits(units, include);
                }
            };
            DelegateNode(dlgt);
        }

        public List<Transition> GetSelfTransitions()
        {
            List<Transition> result = new List<Transition>();
            GetTransitions(result, false);
            return result;
        }

        public void GetTransitions(List<Transition> transitions, bool include = false)
        {
            NodeDelegate dlgt = delegate(Node node)
            {
                if (node is Transition)
                {
                    transitions.Add((Transition)node);
                }
                if (include && node is NodeContainer)
                {
                    ((NodeContainer)node).GetTransitions(transitions, include);
                }
            };
            DelegateNode(dlgt);
        }

        /// <summary>
        /// Initializes this node first and then each direct child; a child container's Init does
        /// the same for its own children.
        /// </summary>
        public override void Init()
        {
            NodeDelegate dlgt = delegate(Node node)
            {
                node.Init();
            };
            base.Init();
            DelegateNode(dlgt);
        }

        /// <summary>
        /// Adds the base results first, then each direct child that is a CatchEvent for this signal
        /// name with no incoming transitions; a null name throws NullReferenceException once a
        /// CatchEvent child is checked.
        /// </summary>
        override public void GetCatchers(string name,List<Node> nodes)
        {
            NodeDelegate dlgt = delegate(Node node) {
                if (node is CatchEvent)
                {
                    CatchEvent catchEvent = (CatchEvent)node;
                    if(name.Equals(catchEvent.Signal) && catchEvent.InputTransitions.Count==0)
                    {
                        nodes.Add(catchEvent);
                    }
                }
            };
            base.GetCatchers(name, nodes);
            DelegateNode(dlgt);
        }

        /// <summary>
        /// A container adds no part of its own: it yields its Owner's full name, or an empty string
        /// when it has no Owner or owns itself, which also stops self-recursion.
        /// </summary>
        public override string GetValidatorNodeFullName()
        {
            string result = "";
            if (this.Owner != null && !Equals(this, this.Owner))
            {
                result = this.Owner.GetValidatorNodeFullName();
            }
            return result;
        }
    }
}
