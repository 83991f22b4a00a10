/*
 * Stores a transfer rule's mode and its "then advance to" string, and derives boolean views of
 * both. ForDisposal maps the mode to and from the exact string "disposal". The three ThenAdvanceTo
 * properties test the advance string for substrings, so a single string can turn several of them
 * on at once. The advance string starts as "prev".
 */
using System;
using VALRELIO.Workflow.Process.Validators;
using VALRELIO.Workflow.Common.Validators;
using VALRELIO.Workflow.Process.Common;

namespace VALRELIO.Workflow.Process.Rules
{
    /// <summary>
    /// 转移规则
    /// </summary>
    public class TransRule : BaseUserRule2
    {
        private string _mode = null;
        private string _thenAdvanceTo = "prev";

        public TransRule()
        {
        }

        #region TransRule Properties

        public string Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public bool ForDisposal
        {
            get
            {
                if (string.IsNullOrEmpty(_mode))
                {
                    return false;
                }

                // string.Equals is ordinal and case-sensitive here, so "Disposal" reads as false.
                if (_mode.Equals("disposal"))
                {
                    return true;
                }

                return false;
            }
            set
            {
                // Setting false clears the mode to null, discarding whatever mode was held, not
                // only "disposal".
                if (value)
                {
                    _mode = "disposal";
                }
                else
                {
                    _mode = null;
                }
            }
        }

        /// <summary>
        /// 转换器还原完毕以后跳转执行当前任务单元
        /// </summary>
        public bool ThenAdvanceToDefault
        {
            get
            {
                // A null or empty advance string counts as the default target, while
                // ThenAdvanceToPrev and ThenAdvanceToRoot report false in that case.
                if (String.IsNullOrEmpty(_thenAdvanceTo))
                {
                    return true;
                }
                else
                {
                    // Matches the word anywhere in the string, so "prev,default" makes both this
                    // and ThenAdvanceToPrev true.
                    return (_thenAdvanceTo.IndexOf("default") >= 0);
                }
            }
        }

        /// <summary>
        /// 转换器还原完毕以后跳转指向当前路径的前一个任务单元
        /// </summary>
        public bool ThenAdvanceToPrev
        {
            get
            {
                if (String.IsNullOrEmpty(_thenAdvanceTo))
                {
                    return false;
                }
                else
                {
                    return (_thenAdvanceTo.IndexOf("prev") >= 0);
                }
            }
        }

        /// <summary>
        /// 转换器还原完毕以后跳转指向当前路径的起始开始事件
        /// </summary>
        public bool ThenAdvanceToRoot
        {
            get
            {
                if (String.IsNullOrEmpty(_thenAdvanceTo))
                {
                    return false;
                }
                else
                {
                    return (_thenAdvanceTo.IndexOf("root") >= 0);
                }
            }
        }

        /// <summary>
        /// Raw string behind the three ThenAdvanceTo flags; with the initial "prev", only
        /// ThenAdvanceToPrev is true.
        /// </summary>
        public string ThenAdvanceMode
        {
            get
            {
                return _thenAdvanceTo;
            }

            set
            {
                _thenAdvanceTo = value;
            }
        }
        #endregion

        #region Processlist Properties

        public ProcessList<Executor> Executors
        {
            get { return base.Executors; }
        }

        public ProcessList<Executor> ExecutorRanges
        {
            get { return base.ExecutorRanges; }
        }

        #endregion
    }
}
