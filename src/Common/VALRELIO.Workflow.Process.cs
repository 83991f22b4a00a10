/*
 * Holds the in-memory model of a workflow process definition: multilingual texts, expressions and
 * conditions, executors, approvals and votes, services, signals, scripts, listeners, entities,
 * task attributes, a process exception and rule handlers. Most types derive, directly or through
 * another class here, from ValueChangedNotifier. Constructors pass child objects built by field
 * initializers to OnProcessObjectFieldChanged with null as the previous value, and replaceable
 * child properties pass the old and new object from their setters after an Object.Equals check.
 * Per-language text lives in MultiLangName and MultiLangExpression dictionaries keyed by culture
 * name, and wrappers such as Operate.Name read and write the current UI culture's entry. Some
 * derived classes redeclare a property with new and forward it to the base, mainly to attach
 * validator attributes.
 */
using System;
using System.Collections.Generic;

namespace VALRELIO.Workflow.Process.Common
{
    using Process = global::VALRELIO.Workflow.Process;
    /// <summary>
    /// 批准信息信息。
    /// </summary>
    public class Approval : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造Approval的新实例。
        /// </summary>
        public Approval()
        {
            // Field initializers run before this constructor body, so _remark and _items are
            // already live objects here. Each is reported with a null previous value under the
            // same name its setter uses later, so construction and replacement are reported alike.
            OnProcessObjectFieldChanged(null, _remark, "Remark");
            OnProcessObjectFieldChanged(null, _items, "Items");
            // The flag is set only after both children have been reported; Vote, MultiLangName and
            // MultiLangExpression follow the same order in their constructors.
            IgnoreObjectPathName = true;
        }

        /// <summary>
        /// Result and MustRemark are plain fields whose setters raise nothing, unlike Remark and
        /// Items, which report replacements.
        /// </summary>
        private string _result;
        /// <summary>
        /// 获取或设置审批结果。
        /// </summary>
        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }


        private MultiLangName _remark = new MultiLangName();

        /// <summary>
        /// 获取或设置审批说明。
        /// </summary>
        [Process.Validators.ProcessObjectValidatorAttribute("", false)]
        public MultiLangName Remark
        {
            get { return _remark; }
            set
            {
                // Static Object.Equals is true for the same reference, for two nulls, or when
                // value.Equals(_remark) holds, so assigning the current instance again returns
                // early and sends no notification.
                if (Object.Equals(value, _remark))
                {
                    return;
                }
                // The previous instance is kept before the swap so the notification carries both
                // the replaced object and its successor.
                var old = _remark;
                _remark = value;
                OnProcessObjectFieldChanged(old, value, "Remark");
            }
        }


        private bool _mustRemark;

        /// <summary>
        /// 获取或设置是否必须要写批注。
        /// </summary>
        public bool MustRemark
        {
            get { return _mustRemark; }
            set { _mustRemark = value; }
        }

        /// <summary>
        /// 添加批准项。
        /// </summary>
        /// <param name="item">批准项对象。</param>
        public void AddVoteItem(VoteItem item)
        {
            // Appends to whatever list _items holds at the time of the call; once Items has been
            // assigned a new list, items go into that list and not into the one created at
            // construction.
            _items.Add(item);
        }

        /// <summary>
        /// Created here so Items is non-null from the start; the setter below stores whatever it is
        /// given, including null, after the equality check.
        /// </summary>
        private Process.Validators.ProcessList<Common.VoteItem> _items = new Process.Validators.ProcessList<Common.VoteItem>(false);
        /// <summary>
        /// 获取或设置批准项集合。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<Common.VoteItem> Items
        {
            get { return _items; }
            set
            {
                // Same pattern as Remark: an equal list is ignored, otherwise the old list and the
                // new one are reported under Items.
                if (Object.Equals(value, _items))
                {
                    return;
                }
                var old = _items;
                _items = value;
                OnProcessObjectFieldChanged(old, value, "Items");
            }
        }

        /// <summary>
        /// 保存批准对象为JSON文本。
        /// </summary>
        /// <returns>返回批准对象的JSON文本。</returns>
        public string SaveToJsonString()
        {
            return "";
        }
    }

    /// <summary>
    /// 单语名称/值对合集。
    /// </summary>
    public class Name : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// Lang is the language key when a Name is stored in MultiLangName. The dictionary key is
        /// the string passed at insertion, so changing Lang on a stored object later leaves the
        /// entry under its old key.
        /// </summary>
        private string _lang;
        /// <summary>
        /// 获取或设置值的语言ID。
        /// </summary>
        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }


        /// <summary>
        /// This is the text MultiLangName.GetValue returns for the language; MultiLangName.SetValue
        /// overwrites it in place when the language already has an entry.
        /// </summary>
        private string _value;
        /// <summary>
        /// 获取或设置名称具体值。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// 名称/值对合集。
    /// </summary>
    public class NamedValue : Name
    {
        /// <summary>
        /// Type is plain storage with no notification; NamedValue adds Type and Name on top of the
        /// Lang and Value inherited from Name.
        /// </summary>
        private string _type;
        /// <summary>
        /// 获取或设置名称的类型。
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }


        private string _name;
        /// <summary>
        /// 获取或设置名称。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public string Name
        {
            get { return _name; }
            set
            {
                // String == compares content, so assigning equal text skips the write; in either
                // case this setter raises no change notification, unlike the object-valued setters
                // in this model.
                if (value == _name)
                {
                    return;
                }
                _name = value;
            }
        }
    }

    /// <summary>
    /// 有名称描述的名称/值对合集。
    /// </summary>
    public class Attribute : NamedValue
    {
        /// <summary>
        /// ID and Description are plain fields with no validator attribute, added on top of the
        /// Name, Type, Lang and Value inherited from NamedValue.
        /// </summary>
        private string _id;
        /// <summary>
        /// 获取或设置关联的ID。
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }


        private string _description;
        /// <summary>
        /// 获取或设置描述。
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }

    /// <summary>
    /// 处理触发器基类。
    /// </summary>
    public class BaseTrigger : Workflow.Common.Validators.ValueChangedNotifier
    {
        private string _action;
        /// <summary>
        /// 获取或设置处理的行为唯一标识。
        /// </summary>
        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// Mode is stored as free text; nothing in this class checks it against the values listed
        /// in its summary.
        /// </summary>
        private string _mode;
        /// <summary>
        /// 获取或设置处理的模式（开始前(start) 结束后(end) 异常(error)）。
        /// </summary>
        public string Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Objects has no setter, so the list created here stays with the trigger for its lifetime;
        /// callers add and remove entries on it directly, and it holds untyped objects.
        /// </summary>
        private List<object> _objects = new List<object>();

        /// <summary>
        /// 获取参数类型所在的数组。
        /// </summary>
        public List<object> Objects
        {
            get { return _objects; }
        }
    }

    /// <summary>
    /// 流程运行期的操作类。
    /// </summary>
    public class Operate : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造Operate的新实例。
        /// </summary>
        public Operate()
        {
            // Reports the three children built by field initializers: Names, UI and Action.
            // Results and Remarks are not reported here and are reachable only through their
            // getters.
            OnProcessObjectFieldChanged(null, _names, "Names");
            OnProcessObjectFieldChanged(null, _ui, "UI");
            OnProcessObjectFieldChanged(null, _action, "Action");
        }

        private MultiLangName _names = new MultiLangName();

        /// <summary>
        /// 获取操作按钮显示的多语名称集合。
        /// </summary>
        public MultiLangName Names
        {
            get { return _names; }
        }


        /// <summary>
        /// 获取或设置当前语言的操作按钮显示的名称。
        /// </summary>
        public string Name
        {
            // Reads the entry for CultureInfo.CurrentUICulture.Name and returns null when that
            // culture has no entry, even if other languages do.
            get { return _names.GetValue(); }
            // Writes into the current UI culture's entry. Null or empty text removes that
            // culture's entry instead of storing an empty string. Example: with culture en-US,
            // Name = "Submit" creates or updates key en-US, and a later Name = "" deletes it.
            set { _names.SetValue(value); }
        }


        private MultiLangName _results = new MultiLangName();
        /// <summary>
        /// 获取操作结果显示的多语名称集合。
        /// </summary>
        public MultiLangName Results
        {
            get { return _results; }
        }

        /// <summary>
        /// 获取或设置当前语言的操作结果显示的名称。
        /// </summary>
        public string Result
        {
            // Same current-culture lookup as Name, against the separate _results dictionary.
            get { return _results.GetValue(); }
            set { _results.SetValue(value); }
        }


        private MultiLangName _remarks = new MultiLangName();
        /// <summary>
        /// 获取操作批注显示的多语名称集合。
        /// </summary>
        public MultiLangName Remarks
        {
            get { return _remarks; }
        }

        /// <summary>
        /// 获取或设置当前语言的操作批注显示的名称。
        /// </summary>
        public string Remark
        {
            // Same current-culture lookup as Name, against the separate _remarks dictionary;
            // setting empty text removes that culture's remark entry.
            get { return _remarks.GetValue(); }
            set { _remarks.SetValue(value); }
        }


        /// <summary>
        /// _ui is an Expression, not an instance of the UI class further down; it starts as an
        /// empty Expression with Name and Value null.
        /// </summary>
        private Expression _ui = new Expression();
        /// <summary>
        /// 获取或设置操作路径、模板路径等信息。
        /// </summary>
        public Expression UI
        {
            get { return _ui; }
            set
            {
                // Same notifying pattern as Approval.Remark: an equal Expression is ignored,
                // otherwise old and new are reported under UI.
                if (Object.Equals(value, _ui))
                {
                    return;
                }
                var old = _ui;
                _ui = value;
                OnProcessObjectFieldChanged(old, value, "UI");
            }
        }


        private Expression _action = new Expression();
        /// <summary>
        /// 获取或设置操作对应的行为唯一标识。
        /// </summary>
        public Expression Action
        {
            get { return _action; }
            set
            {
                // Same pattern: an equal Expression is ignored, otherwise old and new are reported
                // under Action.
                if (Object.Equals(value, _action))
                {
                    return;
                }
                var old = _action;
                _action = value;
                OnProcessObjectFieldChanged(old, value, "Action");
            }
        }


        private bool _confirm;
        /// <summary>
        /// 获取或设置操作是否需要确认。
        /// </summary>
        public bool Confirm
        {
            get { return _confirm; }
            set { _confirm = value; }
        }


        /// <summary>
        /// Inside Operate the name Hotkey refers to this bool property, not to the Hotkey class
        /// declared further down.
        /// </summary>
        private bool _hotkey;
        /// <summary>
        /// 获取或设置是否为快捷操作。
        /// </summary>
        public bool Hotkey
        {
            get { return _hotkey; }
            set { _hotkey = value; }
        }
    }

    /// <summary>
    /// 用户界面。
    /// </summary>
    public class UI : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造UI的新实例。
        /// </summary>
        public UI()
        {
            // Reports the two Expression children created by their field initializers, with null
            // as the previous value.
            OnProcessObjectFieldChanged(null, _url, "URL");
            OnProcessObjectFieldChanged(null, _template, "Template");
        }

        /// <summary>
        /// URL and Template have no setters; callers change these Expression objects in place, so
        /// after construction no replacement is ever reported for them.
        /// </summary>
        private Expression _url = new Expression();
        /// <summary>
        /// 获取或设置URL地址。
        /// </summary>
        public Expression URL
        {
            get { return _url; }
        }


        private Expression _template = new Expression();
        /// <summary>
        /// 获取或设置模板路径。
        /// </summary>
        public Expression Template
        {
            get { return _template; }
        }


        /// <summary>
        /// 清除选项。
        /// </summary>
        public void Clear()
        {
            // Calls the virtual Expression.Clear on each; both fields are plain Expression
            // instances, so Name, Lang and Value end up null and Enabled becomes false.
            _url.Clear();
            _template.Clear();
        }

        /// <summary>
        /// 设置UI是否可用。
        /// </summary>
        public bool Enabled
        {
            get
            {
                // True as soon as either expression has a non-empty Value; Name and Lang play no
                // part. Example: URL.Value null and Template.Value set gives true; both null or
                // empty gives false.
                if (!string.IsNullOrEmpty(_url.Value))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(_template.Value))
                {
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// 表达式条件类。
    /// </summary>
    public class ConditionItem : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// Each ConditionItem holds one clause: opening bracket text, source and source name,
        /// operator, value, closing bracket text and the connector to the next clause. All setters
        /// are plain, so edits to an item raise no change notification.
        /// </summary>
        private string _beforeSymbol;
        /// <summary>
        /// 获取或设置条件对象的前括号。
        /// </summary>
        public string BeforeSymbol
        {
            get { return _beforeSymbol; }
            set { _beforeSymbol = value; }
        }


        /// <summary>
        /// Source and SourceName are stored independently; nothing here keeps them in step.
        /// </summary>
        private string _source;
        /// <summary>
        /// 获取或设置条件项的值数据库字段关联来源。
        /// </summary>
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        private string _sourceName;
        /// <summary>
        /// 获取或设置条件项的值数据库字段关联来源名称。
        /// </summary>
        public string SourceName
        {
            get { return _sourceName; }
            set { _sourceName = value; }
        }


        private string _operator;
        /// <summary>
        /// 获取或设置操作符（&lt;= &gt;= &lt; &gt; Like等）。
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }


        private string _value;
        /// <summary>
        /// 获取或设置条件项的值。
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }


        private string _afterSymbol;
        /// <summary>
        /// 获取或设置条件对象的后括号。
        /// </summary>
        public string AfterSymbol
        {
            get { return _afterSymbol; }
            set { _afterSymbol = value; }
        }


        private string _logic;
        /// <summary>
        /// 获取或设置条件项的连接符（and or ）。
        /// </summary>
        public string Logic
        {
            get { return _logic; }
            set { _logic = value; }
        }
    }

    /// <summary>
    /// 表达式类。
    /// </summary>
    public class Expression : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造Expression的新实例。
        /// </summary>
        /// <param name="defaultValue">表达式的默认值。</param>
        public Expression(string defaultValue = null)
        {
            // Name and Value both start as defaultValue; the parameterless form leaves both null.
            // Example: new Expression("x") reports Name x and Value x until either is set.
            _name = defaultValue;
            _value = defaultValue;
        }

        private string _name;
        /// <summary>
        /// 获取或设置表达式名称。
        /// </summary>
        public string Name
        {
            get
            {
                // Falls back to Value whenever _name is null or empty, so Name is never empty
                // while Value is non-empty. Example: _name null and Value "a > 1" gives Name "a >
                // 1"; after Name = "Rule" it gives "Rule".
                if (string.IsNullOrEmpty(_name))
                {
                    return Value;
                }
                return _name;
            }
            // Stores the raw text; assigning null or empty turns the Value fallback back on.
            set { _name = value; }
        }

        private string _value;
        /// <summary>
        /// 获取或设置表达式的值。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }


        /// <summary>
        /// MultiLangExpression uses this as the dictionary key when the expression is stored there.
        /// </summary>
        private string _lang;
        /// <summary>
        /// 获取或设置表达式的类型。
        /// </summary>
        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }


        /// <summary>
        /// 清空所有选项。
        /// </summary>
        public virtual void Clear()
        {
            // Resets the backing fields directly; afterwards Name also reads null, because its
            // fallback Value is null. Condition and MultiInstance override this method with their
            // own reset.
            _name = null;
            _lang = null;
            _value = null;
        }


        /// <summary>
        /// 获取表达式是否可用。
        /// </summary>
        public bool Enabled
        {
            get
            {
                // True only when Value is non-empty; Name and Lang are not consulted.
                if (string.IsNullOrEmpty(Value))
                {
                    return false;
                }
                return true;
            }
        }
    }

    /// <summary>
    /// 表达式条件类。
    /// </summary>
    public class Condition : Expression
    {
        /// <summary>
        /// 构造Condition的新实例。
        /// </summary>
        /// <param name="defaultValue">表达式的默认值。</param>
        public Condition(string defaultValue = "true")
            : base(defaultValue)
        {
            // The base constructor has already set Name and Value to defaultValue, which is "true"
            // unless the caller passes something else; the item list is reported afterwards.
            OnProcessObjectFieldChanged(null, _items, "Items");
        }


        /// <summary>
        /// Items has no setter, so this list instance is fixed for the condition's lifetime; Clear
        /// empties it rather than replacing it.
        /// </summary>
        private Process.Validators.ProcessList<ConditionItem> _items = new Process.Validators.ProcessList<ConditionItem>(false);
        /// <summary>
        /// 获取条件对象集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<ConditionItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// 清空所有选项。
        /// </summary>
        public override void Clear()
        {
            // Restores the state the parameterless constructor produces, Name and Value "true" and
            // Lang null, instead of the nulls Expression.Clear would leave; it sets the properties
            // and does not call base.Clear.
            Name = "true";
            Lang = null;
            Value = "true";

            // Only the contents are removed; the list object stays, so a reference taken earlier
            // from Items sees it empty.
            _items.Clear();
        }

        /// <summary>
        /// 获取或设置表达式的值。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public new string Value
        {
            // Hides Expression.Value with new to carry the attribute on this type; reads and
            // writes go to the same base field.
            get { return base.Value; }
            set { base.Value = value; }
        }


        /// <summary>
        /// 获取表达式是否需要启用。
        /// </summary>
        public new bool Enabled
        {
            // Declared with new, not override, so code holding a Condition through an Expression
            // reference runs Expression.Enabled, which reports true for the default text "true".
            get
            {
                // Null or empty Value and the default text "true" both count as not enabled, so a
                // Condition left at its default is inactive. The comparison is ordinal and
                // case-sensitive: "True" or " true" makes Enabled true.
                if (string.IsNullOrEmpty(Value))
                {
                    return false;
                }
                if (Value.Equals("true"))
                {
                    return false;
                }

                return true;
            }
        }
    }

    /// <summary>
    /// 表达式参数类。
    /// </summary>
    public class Parameter : NamedValue
    {
        /// <summary>
        /// ValueName is stored alongside the inherited Name and Value with no link between them.
        /// </summary>
        private string _valueName;
        /// <summary>
        /// 获取或设置名称对应值的说明（如Form.ID 为 ID）。
        /// </summary>
        public string ValueName
        {
            get { return _valueName; }
            set { _valueName = value; }
        }


        /// <summary>
        /// 获取或设置参数名称。
        /// </summary>
        public new string Name
        {
            get
            {
                // Name and Value are redeclared with new and forward to the NamedValue and Name
                // properties, so they read and write the same fields as the base declarations.
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }


        /// <summary>
        /// 获取或设置参数值。
        /// </summary>
        public new string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }
    }

    /// <summary>
    /// 执行者参数类。
    /// </summary>
    public class ExecutorParameter : Parameter
    {

    }

    /// <summary>
    /// 执行者类。
    /// </summary>
    public class Executor : Expression
    {
        /// <summary>
        /// 构造Executor的新实例。
        /// </summary>
        public Executor()
            : base()
        {
            // The base Expression constructor runs first and leaves Name and Value null; then the
            // parameter list created by its field initializer is reported.
            OnProcessObjectFieldChanged(null, _parameters, "Parameters");
        }

        /// <summary>
        /// 添加执行参数。
        /// </summary>
        /// <param name="parameter">执行参数对象。</param>
        public void AddParameter(ExecutorParameter parameter)
        {
            // Parameters has no setter, so this always appends to the list created at
            // construction.
            _parameters.Add(parameter);
        }


        private Process.Validators.ProcessList<ExecutorParameter> _parameters = new Process.Validators.ProcessList<ExecutorParameter>(false);

        /// <summary>
        /// 获取执行参数集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<ExecutorParameter> Parameters
        {
            get { return _parameters; }
        }


        /// <summary>
        /// 获取或设置执行表达式。
        /// </summary>
        public string Expression
        {
            get
            {
                // Read-only alias of Value; GetListExpression builds its result from this
                // property.
                return Value;
            }
        }

        /// <summary>
        /// 从执行表达式集合上组装出新的执行表达式。
        /// </summary>
        /// <param name="executors">执行表达式集合。</param>
        /// <returns>返回生成的表达式。</returns>
        public static string GetListExpression(Process.Validators.ProcessList<Executor> executors)
        {
            // An empty list returns the empty string before any indexing.
            string expr = "";
            if (executors.Count == 0)
            {
                return expr;
            }

            // A single executor yields its own expression unchanged, with no orByFID wrapper.
            expr = executors[0].Expression;
            if (executors.Count > 1)
            {
                // Each further executor wraps everything built so far as the first argument,
                // giving a left-nested chain. Example with expressions A, B, C: after index 1 expr
                // is orByFID(A, B), after index 2 it is orByFID(orByFID(A, B), C). The index 1
                // step uses the same format the loop applies from index 2 on.
                expr = string.Format("orByFID({0}, {1})", expr, executors[1].Expression);
                for (int i = 2; i < executors.Count; i++)
                {
                    // string.Format writes a null argument as empty text, so an executor with null
                    // Value contributes nothing, e.g. orByFID(A, ).
                    expr = string.Format("orByFID({0}, {1})", expr, executors[i].Expression);
                }
            }

            return expr;
        }
    }

    /// <summary>
    /// 快捷操作类。
    /// </summary>
    public class Hotkey : NamedValue
    {
        /// <summary>
        /// 获取或设置快捷操作所适应的语言。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public new string Lang
        {
            // Redeclared with new so the not-null-or-empty attribute sits on this type; storage
            // stays in the Lang field inherited from Name.
            get
            {
                return base.Lang;
            }
            set
            {
                base.Lang = value;
            }
        }
    }

    /// <summary>
    /// 多实例类。
    /// </summary>
    public class MultiInstance : Expression
    {
        /// <summary>
        /// 构造MultiInstance的新实例。
        /// </summary>
        public MultiInstance()
            : base()
        {
            // The base constructor leaves Name and Value null, so a new MultiInstance starts with
            // Enabled false.
            IgnoreObjectPathName = true;
        }


        /// <summary>
        /// 获取是否使用了多实例（多人处理）功能。
        /// </summary>
        public new bool Enabled
        {
            // Same non-empty Value rule as Expression.Enabled but declared with new, so which body
            // runs depends on the static type of the reference.
            get { return !string.IsNullOrEmpty(Value); }
        }

        /// <summary>
        /// 获取处理者是否使用执行者处理模式。
        /// </summary>
        public bool ByExecutor
        {
            // Ordinal, case-sensitive substring tests anywhere in Value: any one of ByTE,
            // ByTaskExecutor, ByExecutor, ByPerson, ByOrg or ByUser makes this true. Example:
            // "ByOrg(dept)" is true, "byorg(dept)" is false.
            get { return (Value.Contains("ByTE") || Value.Contains("ByTaskExecutor") || Value.Contains("ByExecutor") || Value.Contains("ByPerson") || Value.Contains("ByOrg") || Value.Contains("ByUser")); }
        }


        /// <summary>
        /// ExecuteMode is plain text; no member here reads it besides its getter and Clear.
        /// </summary>
        private string _executeMode;
        /// <summary>
        /// 获取或设置执行模式。
        /// </summary>
        public string ExecuteMode
        {
            get { return _executeMode; }
            set { _executeMode = value; }
        }

        /// <summary>
        /// 清除子项。
        /// </summary>
        public override void Clear()
        {
            // Runs the Expression reset first (Name, Lang and Value to null), then clears the mode
            // as well.
            base.Clear();
            _executeMode = null;
        }


        /// <summary>
        /// 获取或设置表达式。
        /// </summary>
        public new string Value
        {
            // Value and Name are redeclared with new and forward to Expression, so they share its
            // fields and its Name fallback to Value.
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// 获取或设置名称。
        /// </summary>
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }
    }

    /// <summary>
    /// 多语名称/值对合集。
    /// </summary>
    public class MultiLangName : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造MultiLangName的新实例。
        /// </summary>
        public MultiLangName()
        {
            // Reports the dictionary created by the field initializer; Values has no setter, so
            // this is the only dictionary the object ever uses.
            OnProcessObjectFieldChanged(null, _values, "Values");
            IgnoreObjectPathName = true;
        }


        /// <summary>
        /// 设置名称/值对。
        /// </summary>
        /// <param name="value">名称所对应的值。</param>
        /// <param name="lang">语言名称。</param>
        public void SetValue(string value, string lang = "")
        {
            // A null or empty lang means the current UI culture name, e.g. en-US. GetValue applies
            // the same rule, so a value set without lang is read back without lang while the
            // culture is unchanged.
            if (string.IsNullOrEmpty(lang))
            {
                lang = System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
            // Null or empty value deletes the language's entry instead of storing it; when no
            // entry exists nothing happens, so repeated clearing is harmless.
            if (string.IsNullOrEmpty(value))
            {
                if (_values.ContainsKey(lang))
                {
                    _values.Remove(lang);
                }
            }
            else
            {
                if (_values.ContainsKey(lang))
                {
                    // Existing entries are updated in place, so a Name object obtained earlier
                    // through GetObject or Values sees the new text.
                    _values[lang].Value = value;
                }
                else
                {
                    // The new Name gets the resolved lang both as its Lang and as the key, so key
                    // and object agree.
                    Common.Name name = new Name();
                    name.Lang = lang;
                    name.Value = value;
                    _values.Add(name.Lang, name);
                }
            }
        }

        /// <summary>
        /// 获取名称所对应的值。
        /// </summary>
        /// <param name="lang">语言名称。</param>
        /// <returns>返回名称所对应的值。</returns>
        public string GetValue(string lang = "")
        {
            // No fallback to another language: when the resolved culture, say en-US, has no entry,
            // a stored en entry is not used and null comes back.
            if (string.IsNullOrEmpty(lang))
            {
                lang = System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
            if (_values.ContainsKey(lang))
            {
                return _values[lang].Value;
            }
            return null;
        }

        /// <summary>
        /// 添加单语名称/值对。
        /// </summary>
        /// <param name="name">单语名称/值对。</param>
        public void AddObject(Name name)
        {
            // Unlike SetValue, the key is name.Lang exactly as given, with no current-culture
            // substitution.
            _values.Add(name.Lang, name);
        }
        /// <summary>
        /// 添加单语名称/值对。
        /// </summary>
        /// <param name="lang">语言名称。</param>
        /// <param name="value">名称所对应的值。</param>
        public void AddObject2(string lang, string value)
        {
            // Builds a Name and goes through AddObject, so it shares that verbatim keying; an
            // empty lang here is not replaced by the current culture.
            Common.Name name = new Name();
            name.Lang = lang;
            name.Value = value;
            AddObject(name);
        }

        /// <summary>
        /// 获取指定语言的名称/值对。
        /// </summary>
        /// <param name="lang">语言名称。</param>
        /// <returns>返回名称/值对。</returns>
        public Name GetObject(string lang)
        {
            // lang is used verbatim here too; unlike GetValue, an empty lang is not turned into
            // the current culture name.
            if (_values.ContainsKey(lang))
            {
                return _values[lang];
            }
            return null;
        }

        /// <summary>
        /// SetValue keeps one entry per language by updating or removing existing keys; AddObject
        /// and AddObject2 insert directly.
        /// </summary>
        private Process.Validators.ProcessDictionary<string, Name> _values = new Process.Validators.ProcessDictionary<string, Name>(false);
        /// <summary>
        /// 获取名称/值对集合。
        /// </summary>
        [Validators.ObjectDictionaryValidatorAttribute]
        public Process.Validators.ProcessDictionary<string, Name> Values
        {
            get { return _values; }
        }

        /// <summary>
        /// 清空子项。
        /// </summary>
        public void Clear()
        {
            // Removes every language entry; the dictionary instance itself stays, so references
            // from Values remain valid.
            _values.Clear();
        }
    }

    /// <summary>
    /// 服务参数类。
    /// </summary>
    public class ServiceParameter : Parameter
    {

    }

    /// <summary>
    /// 流程服务类。
    /// </summary>
    public class Service : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造Service的新实例。
        /// </summary>
        public Service()
        {
            // Reports the two lists created by their field initializers; neither property has a
            // setter, so these are the lists used for the service's lifetime.
            OnProcessObjectFieldChanged(null, _properties, "Properties");
            OnProcessObjectFieldChanged(null, _parameters, "Parameters");
        }

        /// <summary>
        /// 获取事件是否为Web服务。
        /// </summary>
        public bool WebService
        {
            get
            {
                // Null or empty service name is neither a web nor a DLL service.
                if (string.IsNullOrEmpty(_service))
                {
                    return false;
                }
                if (_service.Contains("http://") || _service.Contains("https://"))
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// 获取事件是否为DLL服务。
        /// </summary>
        public bool DllService
        {
            get
            {
                if (string.IsNullOrEmpty(_service))
                {
                    return false;
                }
                // Independent of WebService: a name containing both a URL prefix and .dll makes
                // both true, and a name with neither makes both false.
                if (_service.Contains(".dll"))
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// _service backs the ServiceMame property and is read directly by WebService and
        /// DllService.
        /// </summary>
        private string _service;
        /// <summary>
        /// 获取或设置调用方法服务名称。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public string ServiceMame
        {
            get { return _service; }
            set { _service = value; }
        }

        private string _method;
        /// <summary>
        /// 获取或设置服务中调用方法名称。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public string MethodName
        {
            get { return _method; }
            set { _method = value; }
        }


        private Process.Validators.ProcessList<Common.Property> _properties = new Process.Validators.ProcessList<Common.Property>(false);
        /// <summary>
        /// 获取属性参数集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<Common.Property> Properties
        {
            get { return _properties; }
        }


        private Process.Validators.ProcessList<ServiceParameter> _parameters = new Process.Validators.ProcessList<ServiceParameter>(false);
        /// <summary>
        /// 获取服务方法参数集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<ServiceParameter> Parameters
        {
            get { return _parameters; }
        }
    }

    /// <summary>
    /// 表达式参数类。
    /// </summary>
    public class SignalParameter : Parameter
    {
    }

    /// <summary>
    /// 信号类。
    /// </summary>
    public class Signal : NamedValue
    {
        /// <summary>
        /// 构造Signal的新实例。
        /// </summary>
        public Signal()
        {
            // Reports the parameter list created by its field initializer, with null as the
            // previous value.
            OnProcessObjectFieldChanged(null, _parameters, "Parameters");
        }

        /// <summary>
        /// 添加信号参数。
        /// </summary>
        /// <param name="parameter">信号参数对象。</param>
        public void AddParameter(SignalParameter parameter)
        {
            // Parameters has no setter, so this always appends to the list created at
            // construction.
            _parameters.Add(parameter);
        }

        /// <summary>
        /// Besides the list validator, the list carries a repeat validator attribute whose argument
        /// names the ValueName property of the parameters.
        /// </summary>
        private Process.Validators.ProcessList<SignalParameter> _parameters = new Process.Validators.ProcessList<SignalParameter>(false);
        /// <summary>
        /// 获取信号参数集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        [Process.Validators.ProcessListRepeatValidatorAttribute("ValueName", false)]
        public Process.Validators.ProcessList<SignalParameter> Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// 获取或设置信号名称。
        /// </summary>
        public new string Name
        {
            // Name and Value forward to NamedValue and Name, so they read and write the same
            // fields as the base declarations.
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// 获取或设置信号的值。
        /// </summary>
        public new string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// 获取信号是否可用。
        /// </summary>
        public new bool Enabled
        {
            get
            {
                // Signal is a NamedValue, not an Expression; this Enabled has its own body with
                // the same rule that a non-empty Value means enabled.
                if (string.IsNullOrEmpty(Value))
                {
                    return false;
                }

                return true;
            }
        }
    }

    /// <summary>
    /// 批准项类。
    /// </summary>
    public class VoteItem : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造VoteItem的新实例。
        /// </summary>
        public VoteItem()
        {
            // Reports the multilingual value collection created by its field initializer.
            OnProcessObjectFieldChanged(null, _values, "Values");
        }

        private bool _selected;
        /// <summary>
        /// 获取或设置当前投票项是否选中。
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }


        private MultiLangName _values = new MultiLangName();
        /// <summary>
        /// 获取或设置批准项的多语名称集合。
        /// </summary>
        [Process.Validators.ProcessObjectValidatorAttribute("", false)]
        public MultiLangName Values
        {
            get { return _values; }
        }

        /// <summary>
        /// 获取或设置当前语言下的批准项。
        /// </summary>
        public string Value
        {
            // Reads and writes the current UI culture's entry; setting null or empty removes that
            // entry, and reading returns null when it is absent.
            get { return _values.GetValue(); }
            set { _values.SetValue(value); }
        }


        private string _trigger;
        /// <summary>
        /// 获取或设置批准项的处理触发器唯一标识。
        /// </summary>
        public string Trigger
        {
            get { return _trigger; }
            set { _trigger = value; }
        }


        /// <summary>
        /// Proport is stored as text; nothing in this class parses it as a number.
        /// </summary>
        private string _proport;
        /// <summary>
        /// 获取或设置权重比例。
        /// </summary>
        public string Proport
        {
            get { return _proport; }
            set { _proport = value; }
        }
    }

    /// <summary>
    /// 投票信息信息。
    /// </summary>
    public class Vote : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造Vote的新实例。
        /// </summary>
        public Vote()
        {
            // Reports the three children created by field initializers before setting the flag,
            // the same order Approval uses.
            OnProcessObjectFieldChanged(null, _topics, "Topics");
            OnProcessObjectFieldChanged(null, _description, "Description");
            OnProcessObjectFieldChanged(null, _items, "Items");
            IgnoreObjectPathName = true;
        }

        /// <summary>
        /// 获取投票的标题。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public string Name
        {
            // Name has no backing field: it reads Topics for the current UI culture and is null
            // when that culture has no entry.
            get { return _topics.GetValue(); }
        }

        private MultiLangExpression _topics = new MultiLangExpression();
        /// <summary>
        /// 获取投票标题的多语表达式。
        /// </summary>
        [Process.Validators.ProcessObjectValidatorAttribute("", false)]
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public MultiLangExpression Topics
        {
            get { return _topics; }
        }


        private MultiLangExpression _description = new MultiLangExpression();
        /// <summary>
        /// 获取投票说明的多语表达式。
        /// </summary>
        [Process.Validators.ProcessObjectValidatorAttribute("", false)]
        public MultiLangExpression Description
        {
            get { return _description; }
        }

        /// <summary>
        /// 添加流程投票项。
        /// </summary>
        /// <param name="item">投票项对象。</param>
        public void AddVoteItem(VoteItem item)
        {
            // Items has no setter in Vote, so this always appends to the list created at
            // construction.
            _items.Add(item);
        }

        private Process.Validators.ProcessList<Common.VoteItem> _items = new Process.Validators.ProcessList<Common.VoteItem>(false);
        /// <summary>
        /// 获取或设置投票项集合。
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<Common.VoteItem> Items
        {
            get { return _items; }
        }


        /// <summary>
        /// The attribute declares a range of 1 to int.MaxValue for Count; the setter itself stores
        /// any int, including 0 or negatives.
        /// </summary>
        private int _count;
        /// <summary>
        /// 获取或设置最多可投个数。
        /// </summary>
        [Process.Validators.ProcessListMustLengthRangValidatorAttribute(Validators.MustLengthType.Base, 1, int.MaxValue, false)]
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }


        private bool _viewData;
        /// <summary>
        /// 获取或设置是否查看当前投票项结果。
        /// </summary>
        public bool ViewData
        {
            get { return _viewData; }
            set { _viewData = value; }
        }


        /// <summary>
        /// 保存批准对象为JSON文本。
        /// </summary>
        /// <returns>返回批准对象的JSON文本。</returns>
        public string SaveToJsonString()
        {
            return "";
        }
    }

    /// <summary>
    /// 脚本类。
    /// </summary>
    public class Script : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造Script的新实例。
        /// </summary>
        public Script()
        {
            // Reports the property list created by its field initializer; Properties has no
            // setter, so that list is permanent.
            OnProcessObjectFieldChanged(null, _properties, "Properties");
        }


        /// <summary>
        /// The script text is plain storage; nothing here parses or runs it.
        /// </summary>
        private string _script;
        /// <summary>
        /// 获取或设置脚本内容
        /// </summary>
        [Process.Validators.ProcessNotNullOrEmptyValidatorAttribute(false)]
        public string ScriptString
        {
            get { return _script; }
            set { _script = value; }
        }

        private Process.Validators.ProcessList<Common.Property> _properties = new Process.Validators.ProcessList<Common.Property>(false);
        /// <summary>
        /// 获取属性参数集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<Common.Property> Properties
        {
            get { return _properties; }
        }
    }

    /// <summary>
    /// 多语表达式合集类。
    /// </summary>
    public class MultiLangExpression : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造MultiLangExpression的新实例。
        /// </summary>
        public MultiLangExpression()
        {
            // Reports the dictionary created by the field initializer; Values has no setter, so
            // this is the only dictionary the object uses.
            OnProcessObjectFieldChanged(null, _values, "Values");
            IgnoreObjectPathName = true;
        }


        /// <summary>
        /// 设置表达式对象。
        /// </summary>
        /// <param name="value">表达式的值。</param>
        /// <param name="lang">语言名称。</param>
        public void SetValue(string value, string lang = "")
        {
            // Mirrors MultiLangName.SetValue but stores Expression objects; the lang resolved here
            // matches the one GetValue resolves, so both meet on one key.
            if (string.IsNullOrEmpty(lang))
            {
                //空为当前语言环境
                lang = System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
            if (string.IsNullOrEmpty(value))
            {
                if (_values.ContainsKey(lang))
                {
                    _values.Remove(lang); //删除当前语言
                }
            }
            else
            {
                if (_values.ContainsKey(lang))
                {
                    // Only Value of the stored Expression changes; its Name stays null from
                    // construction, so Name keeps following Value through the fallback.
                    _values[lang].Value = value;
                }
                else
                {
                    // new Expression() leaves Name null, so expr.Name reads as the value text.
                    Common.Expression expr = new Expression();
                    expr.Lang = lang;
                    expr.Value = value;
                    _values.Add(expr.Lang, expr);
                }
            }
        }

        /// <summary>
        /// 获取表达式对象。
        /// </summary>
        /// <param name="lang">语言名称。</param>
        /// <returns>返回表达式对象。</returns>
        public string GetValue(string lang = "")
        {
            // No fallback to another language: a missing entry for the resolved culture gives
            // null.
            if (string.IsNullOrEmpty(lang))
            {
                //空为当前语言环境
                lang = System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
            if (_values.ContainsKey(lang))
            {
                return _values[lang].Value;
            }

            return null;
        }


        /// <summary>
        /// 添加表达式对象。
        /// </summary>
        /// <param name="expr">表达式对象。</param>
        public void AddObject(Common.Expression expr)
        {
            // As in MultiLangName.AddObject, expr.Lang is used verbatim, with no current-culture
            // substitution for an empty lang.
            _values.Add(expr.Lang, expr); //添加时按语言做KEY，因此存在相同时，会报错
        }
        /// <summary>
        /// 添加单语名称/值对。
        /// </summary>
        /// <param name="lang">语言名称。</param>
        /// <param name="value">表达式的值。</param>
        public void AddObject2(string lang, string value)
        {
            Common.Expression expr = new Expression();
            expr.Lang = lang;
            expr.Value = value;
            AddObject(expr);
        }

        /// <summary>
        /// 获取指定语言的名称/值对。
        /// </summary>
        /// <param name="lang">语言名称。</param>
        /// <returns>返回名称/值对。</returns>
        public Expression GetObject(string lang)
        {
            // lang is used verbatim; an empty lang is not turned into the current culture name
            // here.
            if (_values.ContainsKey(lang))
            {
                return _values[lang];
            }
            return null;
        }

        private Process.Validators.ProcessDictionary<string, Expression> _values = new Process.Validators.ProcessDictionary<string, Expression>(false);
        /// <summary>
        /// 获取名称/值对集合。
        /// </summary>
        [Validators.ObjectDictionaryValidatorAttribute]
        public Process.Validators.ProcessDictionary<string, Expression> Values
        {
            get { return _values; }
        }

        /// <summary>
        /// 清空子项。
        /// </summary>
        public void Clear()
        {
            // Removes every language entry while keeping the dictionary instance that Values
            // returns.
            _values.Clear();
        }
    }

    /// <summary>
    /// 事件触发器动作类。
    /// </summary>
    public class TriggerAction : BaseTrigger
    {

    }
}

namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// 流程事件。
    /// </summary>
    public class Listener : Workflow.Common.Actions.Listener
    {
        /// <summary>
        /// 构造Listener的新实例。
        /// </summary>
        public Listener()
        {
            // The base Workflow.Common.Actions.Listener constructor runs first; then the Condition
            // from the field initializer is reported. That Condition starts at "true", so
            // Condition.Enabled is false until a real expression is set.
            OnProcessObjectFieldChanged(null, _condition, "Condition");
        }

        /// <summary>
        /// Condition has no setter, so changes go through this object, e.g. its Value or Clear,
        /// never through replacement.
        /// </summary>
        private Common.Condition _condition = new Common.Condition();
        /// <summary>
        /// 获取或设置事件屏蔽条件。
        /// </summary>
        [Workflow.Process.Validators.ProcessObjectValidatorAttribute("", false)]
        public Common.Condition Condition
        {
            get
            {
                return _condition;
            }
        }


        private bool _internal;
        /// <summary>
        /// 获取或设置是否为内置事件。
        /// </summary>
        public bool Internal
        {
            get { return _internal; }
            set { _internal = value; }
        }


        /// <summary>
        /// 获取或设置处理行为对应的方法。
        /// </summary>
        public string RealAction2
        {
            get
            {
                // Maps two action names: start becomes startProcess and finish becomes advance.
                // Null or empty Action is returned as it is, and any other name, e.g. back, passes
                // through unchanged. Matching is exact and case-sensitive, so Start is not mapped.
                string action = Action;
                if (string.IsNullOrEmpty(action))
                {
                    return action;
                }
                if (action.Equals("start"))
                {
                    return "startProcess";
                }
                else if (action.Equals("finish"))
                {
                    return "advance";
                }
                return action;
            }
        }


        /// <summary>
        /// 获取当前事件是否为单元事件。
        /// </summary>
        public bool UnitAction
        {
            get
            {
                // True for exactly four action names, advance, back, trans and timeout, compared
                // ordinally. The raw Action is tested rather than RealAction2, so finish gives
                // false here even though RealAction2 maps it to advance.
                string action = Action;
                if (action.Equals("advance"))
                {
                    return true;
                }
                if (action.Equals("back"))
                {
                    return true;
                }
                if (action.Equals("trans"))
                {
                    return true;
                }
                if (action.Equals("timeout"))
                {
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// 对象事件处理器类。
    /// </summary>
    public class EntityListener : Listener
    {
        /// <summary>
        /// Starts null and is not reported at construction, unlike Condition; the first non-null
        /// assignment reports null as the old value.
        /// </summary>
        private Workflow.Process.Operations.ProcessOperation _operation;
        /// <summary>
        /// 获取或设置子流程所适应的操作类型对象。
        /// </summary>
        [Workflow.Process.Validators.ProcessObjectValidatorAttribute("", false)]
        public Workflow.Process.Operations.ProcessOperation Operation
        {
            get
            {
                return _operation;
            }
            set
            {
                // Same notifying pattern: an equal operation is ignored, otherwise old and new are
                // reported under Operation.
                if (Object.Equals(value, _operation))
                {
                    return;
                }
                var old = _operation;
                _operation = value;
                OnProcessObjectFieldChanged(old, value, "Operation");
            }
        }
    }

    /// <summary>
    /// 实体别名及方法参数类。
    /// </summary>
    public class Entity : Workflow.Common.Validators.ValueChangedNotifier
    {
        /// <summary>
        /// 构造Entity的新实例。
        /// </summary>
        public Entity()
        {
            // Reports the listener list created by its field initializer, with null as the
            // previous value.
            OnProcessObjectFieldChanged(null, _listeners, "Listeners");
        }


        private string _alias;
        /// <summary>
        /// 获取或设置别名。
        /// </summary>
        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }


        /// <summary>
        /// Ref is plain text; nothing here resolves it to a type.
        /// </summary>
        private string _ref;
        /// <summary>
        /// 获取或设置实体的类型完全限定几的引用。
        /// </summary>
        public string Ref
        {
            get { return _ref; }
            set { _ref = value; }
        }

        /// <summary>
        /// 添加实体事件到集合。
        /// </summary>
        /// <param name="listener">实体事件对象。</param>
        public void AddListener(EntityListener listener)
        {
            // Appends to whatever list _listeners holds at the time; after Listeners is assigned a
            // new list, listeners go there.
            _listeners.Add(listener);
        }

        private Workflow.Process.Validators.ProcessList<EntityListener> _listeners = new Workflow.Process.Validators.ProcessList<EntityListener>(false);
        /// <summary>
        /// 获取或设置事件集合。
        /// </summary>
        [Workflow.Process.Validators.ProcessListValidatorAttribute(false)]
        public Workflow.Process.Validators.ProcessList<EntityListener> Listeners
        {
            get { return _listeners; }
            set
            {
                // Same notifying pattern: an equal list is ignored, otherwise the old list and the
                // new one are reported under Listeners.
                if (Object.Equals(value, _listeners))
                {
                    return;
                }
                var old = _listeners;
                _listeners = value;
                OnProcessObjectFieldChanged(old, value, "Listeners");
            }
        }
    }
}

namespace VALRELIO.Workflow.Process.Common
{
    /// <summary>
    /// Task的自定义属性描述对象。
    /// </summary>
    public class TaskAttribute : Name
    {
        private string _id;
        /// <summary>
        /// 获取或设置属性的唯一标识。
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }


        /// <summary>
        /// 获取流程定制的属性描述对象的唯一标识及语言名称的组合键。
        /// </summary>
        public string Key
        {
            get
            {
                // Concatenates ID and Lang with no separator; a null part adds nothing. Example:
                // ID f1 and Lang en-US give f1en-US; ID null and Lang en-US give en-US.
                return _id + this.Lang;
            }
        }


        /// <summary>
        /// 获取当前名称的验证名称。
        /// </summary>
        /// <returns>属性描述对象的ID。</returns>
        public override string GetValidatorName()
        {
            // Returns the ID alone, without the language, so attributes sharing an ID in several
            // languages report the same validator name.
            return _id;
        }


        /// <summary>
        /// The base class Name has Lang and Value but no Name member, so this property hides
        /// nothing; TaskAttribute keeps its Name separate from the inherited Value.
        /// </summary>
        private string _name;
        /// <summary>
        /// 获取或设置属性的名称。
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}

namespace VALRELIO.Workflow.Process.Events
{
    /// <summary>
    /// 处理器发送的事件单元。
    /// </summary>
    public class EventUnit : Unit
    {
        /// <summary>
        /// 构造EventUnit的新实例。
        /// </summary>
        public EventUnit()
        {

        }
    }
}

namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// 流程处理异常类。
    /// </summary>
    public class VALRELIOProcessException : Workflow.Common.VALRELIOWorkflowException
    {
        /// <summary>
        /// 错误前缀。
        /// </summary>
        private const string PREFIX = "PROCESS";

        /// <summary>
        /// 构造GTPProcessException 类的新实例。
        /// </summary>
        /// <param name="errorCode">错误码。</param>
        public VALRELIOProcessException(string errorCode) : base(errorCode, null) { }
        /// <summary>
        /// 构造GTPProcessException 类的新实例。
        /// </summary>
        /// <param name="errorCode">错误码。</param>
        /// <param name="parameters">错误参数。</param>
        public VALRELIOProcessException(string errorCode, params object[] parameters) : base(errorCode, parameters) { }

        /// <summary>
        /// 构造GTPProcessException 类的新实例。
        /// </summary>
        /// <param name="innerException">内部异常。</param>
        /// <param name="errorCode">错误码。</param>
        public VALRELIOProcessException(Exception innerException, string errorCode) : base(innerException, errorCode, null) { }
        /// <summary>
        /// 构造GTPProcessException 类的新实例。
        /// </summary>
        /// <param name="innerException">内部异常。</param>
        /// <param name="errorCode">错误码。</param>
        /// <param name="parameters">错误参数。</param>
        public VALRELIOProcessException(Exception innerException, string errorCode, params object[] parameters) : base(innerException, errorCode, parameters) { }

        /// <summary>
        /// 获取错误码前缀。
        /// </summary>
        protected override string ErrorCodePrefix
        {
            // Every instance reports the PROCESS prefix through this override, whichever
            // constructor built it.
            get
            {
                return PREFIX;
            }
        }
    }
}

namespace VALRELIO.Workflow.Process.Handlers
{
    using Process = global::VALRELIO.Workflow.Process;
    /// <summary>
    /// 处理器基类。
    /// </summary>
    public class Handler : Workflow.Common.Actions.Handler
    {
        /// <summary>
        /// 构造Handler的新实例。
        /// </summary>
        public Handler()
        {
            // The Workflow.Common.Actions.Handler constructor runs before this body; every handler
            // class below inherits the flag set here.
            IgnoreObjectPathName = true;
        }

    }

    /// <summary>
    /// 规则处理器基类。
    /// </summary>
    public class RuleHandler : Handler
    {
        /// <summary>
        /// 构造Handler的新实例。
        /// </summary>
        public RuleHandler()
        {
            // Runs after the Handler constructor; reports the rule list created by its field
            // initializer.
            OnProcessObjectFieldChanged(null, _rules, "Rules");
        }

        /// <summary>
        /// Rules has no setter, so this list is the one every derived handler's Rules property
        /// returns.
        /// </summary>
        private Process.Validators.ProcessList<Process.Rules.Rule> _rules = new Process.Validators.ProcessList<Process.Rules.Rule>(false);
        /// <summary>
        /// 获取或设置规则集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public Process.Validators.ProcessList<Process.Rules.Rule> Rules
        {
            get { return _rules; }
        }
    }

    /// <summary>
    /// 任务完成处理器。
    /// </summary>
    public class AdvanceRuleHandler : RuleHandler
    {
        /// <summary>
        /// 获取或设置规则集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public new Process.Validators.ProcessList<Process.Rules.Rule> Rules
        {
            // Redeclared with new to put the list validator attribute on this type; it returns the
            // same list object as RuleHandler.Rules, so rules added through either view are
            // shared.
            get { return base.Rules; }
        }

    }

    /// <summary>
    /// 任务完成处理器。
    /// </summary>
    public class BackRuleHandler : RuleHandler
    {
        /// <summary>
        /// 获取或设置规则集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public new Process.Validators.ProcessList<Process.Rules.Rule> Rules
        {
            // Same forwarding as AdvanceRuleHandler: one shared list, with the attribute repeated
            // on this type.
            get { return base.Rules; }
        }

    }

    /// <summary>
    /// 流程开始处理器。
    /// </summary>
    public class StartRuleHandler : RuleHandler
    {
        /// <summary>
        /// 获取或设置规则集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public new Process.Validators.ProcessList<Process.Rules.Rule> Rules
        {
            // Forwards to RuleHandler.Rules; CallActivityRuleHandler builds on this property in
            // turn.
            get { return base.Rules; }
        }


    }

    /// <summary>
    /// 流程跳转处理器。
    /// </summary>
    public class CallActivityRuleHandler : StartRuleHandler
    {
        /// <summary>
        /// 获取或设置规则集合。
        /// </summary>
        [Process.Validators.ProcessListValidatorAttribute(false)]
        public new Process.Validators.ProcessList<Process.Rules.Rule> Rules
        {
            // CallActivityRuleHandler derives from StartRuleHandler, so base.Rules here goes
            // through StartRuleHandler.Rules to the single list held by RuleHandler.
            get { return base.Rules; }
        }


    }

    /// <summary>
    /// 信号处理器。
    /// </summary>
    public class CatchSignalHandler : Handler
    {
        /// <summary>
        /// Signal here is plain text, unrelated to the Signal class defined above.
        /// </summary>
        private string _signal;
        /// <summary>
        /// 获取或设置信号的范围。
        /// </summary>
        public string Signal
        {
            get { return _signal; }
            set { _signal = value; }
        }
    }

    /// <summary>
    /// 分路处理器。
    /// </summary>
    public class ForkRuleHandler : RuleHandler
    {

    }

    /// <summary>
    /// 分路合并处理器。
    /// </summary>
    public class JoinRuleHandler : RuleHandler
    {

    }

    /// <summary>
    /// 邮件触发器。
    /// </summary>
    public class MailHandler : Handler
    {

    }

    /// <summary>
    /// 消息触发器。
    /// </summary>
    public class MessageHandler : Handler
    {

    }
}
