using System.Collections.Generic;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Common.Actions
{
    /// <summary>
    /// Marks an object that a listener runs.
    /// </summary>
    public interface IHandler
    {
    }

    /// <summary>
    /// 处理器基类。
    /// </summary>
    public class Handler : ValueChangedNotifier, IHandler
    {
    }

    /// <summary>
    /// 事件：runs its handlers on an action (init, start, complete, ...) at a moment (before, after).
    /// </summary>
    public class Listener : ValueChangedNotifier
    {
        private string _action;
        private string _when;
        private List<IHandler> _handlers = new List<IHandler>();

        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public string When
        {
            get { return _when; }
            set { _when = value; }
        }

        /// <summary>
        /// The handler keeps its owner: a listener only refers to it.
        /// </summary>
        public void AddHandler(IHandler handler)
        {
            _handlers.Add(handler);
        }

        public List<IHandler> Handlers
        {
            get { return _handlers; }
        }
    }
}
