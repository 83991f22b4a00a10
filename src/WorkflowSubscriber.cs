/*
 * Turns the subscriber settings of a process and its units into flat WorkflowSubscriber records.
 * Each record carries an event name, condition, script, trigger name, the process code and
 * version, the unit code and the org. GetProcessSubscribers fills one shared list, first for the
 * process node and then for each unit from GetUnits, calling GetNodeSubscribers for each node.
 * That method reads subscribers nested in the node's triggers and falls back to the node's direct
 * Subscribers list only when the trigger pass added nothing. With the org flag set, every node is
 * collected once per org value, so records repeat per org.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALRELIO.Workflow.Process
{
    public class WorkflowSubscriber
    {
        #region Fields
        private string _org;
        private string _event;
        private string _condition;
        private string _processCode;
        private int _processVersion;
        private string _unitID;
        private string _script;

        private string _trigger;
        #endregion

        #region Properties

        /// <summary>
        /// Null and empty both read back as "", so Org never returns null.
        /// </summary>
        public string Org
        {
            get
            {
                if (string.IsNullOrEmpty(_org))
                {
                    return "";
                }
                return _org;
            }
            set { _org = value; }
        }

        public string Event
        {
            get { return _event; }
            set { _event = value; }
        }

        public string Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        public string ProcessCode
        {
            get { return _processCode; }
            set { _processCode = value; }
        }

        public int ProcessVersion
        {
            get { return _processVersion; }
            set { _processVersion = value; }
        }

        /// <summary>
        /// Process code and version joined by a dot: code P1 with version 3 gives "P1.3".
        /// </summary>
        public string ProcessFullCode
        {
            get { return string.Format("{0}.{1}", ProcessCode, ProcessVersion.ToString()); }
        }

        /// <summary>
        /// Same format with the version fixed at 0: code P1 gives "P1.0" whatever ProcessVersion
        /// holds.
        /// </summary>
        public string ProcessFullCode2
        {
            get { return string.Format("{0}.{1}", ProcessCode, 0); }
        }

        /// <summary>
        /// Backed by _unitID. The builders below set it only for Unit nodes, so for other nodes it
        /// keeps its default of null.
        /// </summary>
        public string UnitCode
        {
            get { return _unitID; }
            set { _unitID = value; }
        }

        public string Script
        {
            get { return _script; }
            set { _script = value; }
        }

        public string Trigger
        {
            get { return _trigger; }
            set { _trigger = value; }
        }


        #endregion

        #region Functions
        /// <summary>
        /// Appends one record per entry in the node's direct Subscribers list that has an
        /// Operation; entries without one are skipped. Event joins Ref and RealAction2 with "@", so
        /// Ref "Order" and RealAction2 "Submit" give "Order@Submit". Each kept entry needs a
        /// non-null Condition, and the node a non-null Process.
        /// </summary>
        public static void GetNodeSubscribersBySub(Node node, List<WorkflowSubscriber> subscribers, string org = "")
        {
            for (int ii = 0; ii < node.Subscribers.Count; ii++)
            {
                Subscriber sub = node.Subscribers[ii];
                if (sub.Operation != null)
                {
                    WorkflowSubscriber ss = new WorkflowSubscriber();
                    ss.Event = sub.Ref + "@" + sub.RealAction2;
                    ss.Condition = sub.Condition.Value;
                    ss.ProcessCode = node.Process.Code;
                    ss.ProcessVersion = node.Process.Version;
                    ss.Org = org;
                    if (node is Unit)
                    {
                        ss.UnitCode = node.Code;
                    }
                    ss.Script = sub.Operation.Expression;

                    ss.Trigger = sub.Operation.Name;

                    subscribers.Add(ss);
                }
            }
        }

        /// <summary>
        /// Does the same mapping for Subscriber objects found in each trigger's Objects list, and
        /// ignores objects of any other type. Records come out in trigger order, then in object
        /// order within each trigger.
        /// </summary>
        public static void GetNodeSubscribersByTrg(Node node, List<WorkflowSubscriber> subscribers, string org = "")
        {
            for (int ii = 0; ii < node.Triggers.Count; ii++)
            {
                Trigger tg = node.Triggers[ii];
                for (int jj = 0; jj < tg.Objects.Count; jj++)
                {
                    object o = tg.Objects[jj];
                    if (o is Subscriber)
                    {
                        Subscriber sub = (Subscriber)o;
                        if (sub.Operation != null)
                        {
                            WorkflowSubscriber ss = new WorkflowSubscriber();
                            ss.Event = sub.Ref + "@" + sub.RealAction2;
                            ss.Condition = sub.Condition.Value;
                            ss.ProcessCode = node.Process.Code;
                            ss.ProcessVersion = node.Process.Version;
                            ss.Org = org;
                            if (node is Unit)
                            {
                                ss.UnitCode = node.Code;
                            }
                            ss.Script = sub.Operation.Expression;

                            ss.Trigger = sub.Operation.Name;

                            subscribers.Add(ss);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The caller's list may already hold records, so progress is judged by count. With 5
        /// entries before and 5 after the trigger pass, the direct list is read; with 7 after, the
        /// direct list is skipped even if it has entries.
        /// </summary>
        public static void GetNodeSubscribers(Node node, List<WorkflowSubscriber> subscribers, string org = "")
        {
            int i = subscribers.Count;
            GetNodeSubscribersByTrg(node, subscribers, org);
            if (i == subscribers.Count)
            {
                GetNodeSubscribersBySub(node, subscribers, org);
            }
        }

        /// <summary>
        /// Builds a new list on each call. When org is false every record has Org "", and the same
        /// holds when org is true but the process has no orgs.
        /// </summary>
        public static List<WorkflowSubscriber> GetProcessSubscribers(Process process, bool org = false)
        {
            List<WorkflowSubscriber> subscribers = new List<WorkflowSubscriber>();
            int i = 0;
            if (org)
            {
                if (process.Orgs.Count == 0)
                {
                    GetNodeSubscribers(process, subscribers, "");
                }
                else
                {
                    // Each org value repeats the whole collection for the process, so two orgs and
                    // one subscriber give two records that differ only in Org.
                    for (i = 0; i < process.Orgs.Count; i++)
                    {
                        GetNodeSubscribers(process, subscribers, process.Orgs[i].Value);
                    }
                }
            }
            else
            {
                GetNodeSubscribers(process, subscribers, "");
            }

            // Units are collected after the process node, so unit records follow the process
            // records in the list.
            List<Unit> units = new List<Unit>();
            process.GetUnits(units, false);
            for (i = 0; i < units.Count; i++)
            {
                if (org)
                {
                    if (process.Orgs.Count == 0)
                    {
                        GetNodeSubscribers(units[i], subscribers, "");
                    }
                    else
                    {
                        // Same per-org repetition for each unit, so all of one unit's records,
                        // across every org, come before the next unit's.
                        for (int j = 0; j < process.Orgs.Count; j++)
                        {
                            GetNodeSubscribers(units[i], subscribers, process.Orgs[j].Value);
                        }
                    }
                }
                else
                {
                    GetNodeSubscribers(units[i], subscribers, "");
                }
            }

            return subscribers;
        }

        #endregion
    }
}
