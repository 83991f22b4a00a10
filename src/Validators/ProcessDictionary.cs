/*
 * Keeps a dictionary's values linked to their place in an owner tree. Each value added or assigned
 * through this type gets the dictionary's Owner as its Owner, a MemberName made of the
 * dictionary's MemberName plus an indexer suffix, the dictionary as GroupOwner and the key as
 * GroupMemberName. A value that is removed or cleared has those four links set to null. Every
 * change funnels into OnProcessObjectFieldChanged, which the constructor flag can switch off for
 * the dictionary's whole life. The dictionary implements the same interface itself, so its
 * ObjectPath and ObjectPathName extend its Owner's paths, and its values' paths extend those.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VALRELIO.Workflow.Process.Validators
{
    /// <summary>
    /// 自动维护校验值与节点的对应关系
    /// </summary>
    public class ProcessDictionary<TKey, TValue> : Dictionary<TKey, TValue>, VALRELIO.Workflow.Common.Validators.IOwnerAware where TValue : class, VALRELIO.Workflow.Common.Validators.IOwnerAware
    {
        /// <summary>
        /// When true, OnProcessObjectFieldChanged returns at once and no value's links change; only
        /// the constructors set it.
        /// </summary>
        private bool IgoreUpdateOwner = false;
        public ProcessDictionary(bool igoreUpdateOwner =false)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        /// <summary>
        /// The base constructor copies the entries without going through this type's Add, so the
        /// copied values keep whatever links they already had.
        /// </summary>
        public ProcessDictionary(IDictionary<TKey, TValue> dictionary, bool igoreUpdateOwner = false)
            : base(dictionary)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        public ProcessDictionary(IEqualityComparer<TKey> comparer, bool igoreUpdateOwner = false)
            : base(comparer)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        public ProcessDictionary(int capacity, bool igoreUpdateOwner = false)
            : base(capacity)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        public ProcessDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer, bool igoreUpdateOwner = false)
            : base(dictionary, comparer)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        public ProcessDictionary(int capacity, IEqualityComparer<TKey> comparer, bool igoreUpdateOwner = false)
            : base(capacity, comparer)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        /// <summary>
        /// These members hide the base ones rather than override them, so links are maintained only
        /// when calls go through a ProcessDictionary-typed reference; calls through Dictionary or
        /// IDictionary reach the base members and leave links untouched. A duplicate key makes
        /// base.Add throw before any link changes.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            base.Add(key, value);
            // The value's MemberName is built from this dictionary's MemberName at this moment;
            // changing the dictionary's Owner or MemberName later does not relabel values already
            // stored.
            OnProcessObjectFieldChanged(null, value, key);
        }
        public void Clear()
        {
            //对节点所有的值清空
            AllObjectFieldClear();
            // The values are unlinked first because they can only be reached while they are still
            // stored.
            base.Clear();
        }
        public bool Remove(TKey key)
        {
            // The old value is unlinked before base.Remove, while it can still be read by its key;
            // a missing key changes nothing and returns false.
            if (ContainsKey(key))
                OnProcessObjectFieldChanged(this[key], null, null);
            return base.Remove(key);
        }
        /// <summary>
        /// Relinks every stored value under its own key, passing no old value so that existing
        /// links are overwritten rather than cleared.
        /// </summary>
        private void AllObjectFieldChanged()
        {
            IEnumerator<TKey> iEnumerator = this.Keys.GetEnumerator();
            while (iEnumerator.MoveNext())
            {
                OnProcessObjectFieldChanged(null, this[iEnumerator.Current], iEnumerator.Current);
            }
        }
        private void AllObjectFieldClear()
        {
            IEnumerator<TKey> iEnumerator = this.Keys.GetEnumerator();
            while (iEnumerator.MoveNext())
            {
                OnProcessObjectFieldChanged(this[iEnumerator.Current], null, null);
            }
        }
        public TValue this[TKey key]
        {
            get
            {
                return base[key];
            }
            set
            {
                //相等赋值操作；新键没有旧值
                TValue oldvalue;
                // Object.Equals uses the value type's Equals, so an equal but distinct instance is
                // neither stored nor linked, and the current value keeps its place.
                if (base.TryGetValue(key, out oldvalue) && Object.Equals(value, oldvalue))
                    return;
                base[key] = value;
                OnProcessObjectFieldChanged(oldvalue, value, key);
            }
        }
        /// <summary>
        /// 对象子属性改变通知函数
        /// </summary>
        protected void OnProcessObjectFieldChanged(VALRELIO.Workflow.Common.Validators.IOwnerAware oldValue, VALRELIO.Workflow.Common.Validators.IOwnerAware newValue, object key)
        {
            if (IgoreUpdateOwner)
            {
                //忽略Owner的更新
                return;
            }
            //对象子属性改变
            if (oldValue != null)
            {
                oldValue.Owner = null;
                oldValue.MemberName = null;
                oldValue.GroupOwner = null;
                oldValue.GroupMemberName = null;
            }
            if (newValue != null)
            {
                // A value's Owner is this dictionary's Owner, not the dictionary itself, so the
                // value's ObjectPath skips the dictionary and reaches it only through the indexed
                // MemberName; the dictionary is kept as GroupOwner.
                newValue.Owner = Owner;
                // String keys are quoted and other keys are written as they are: with MemberName
                // Steps, key "a" gives Steps["a"] and key 3 gives Steps[3]; a null MemberName
                // gives just ["a"].
                newValue.MemberName = MemberName + "[" + (key is string ? "\"" + key + "\"" : key) + "]";
                newValue.GroupOwner = this;
                newValue.GroupMemberName = key;
            }
        }

        [VALRELIO.Workflow.Common.Validators.XStreamOmitFieldAttribute]
        private VALRELIO.Workflow.Common.Validators.IOwnerAware owner;
        [VALRELIO.Workflow.Common.Validators.XStreamOmitFieldAttribute]
        private string memberName;
        /// <summary>
        /// 父引用
        /// </summary>
        public VALRELIO.Workflow.Common.Validators.IOwnerAware Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        public string MemberName
        {
            get { return memberName; }
            set { memberName = value; }
        }
        [VALRELIO.Workflow.Common.Validators.XStreamOmitFieldAttribute]
        private VALRELIO.Workflow.Common.Validators.IOwnerAware groupOwner;
        [VALRELIO.Workflow.Common.Validators.XStreamOmitFieldAttribute]
        private object groupMemberName;
        public VALRELIO.Workflow.Common.Validators.IOwnerAware GroupOwner
        {
            get { return groupOwner; }
            set { groupOwner = value; }
        }
        public object GroupMemberName
        {
            get { return groupMemberName; }
            set { groupMemberName = value; }
        }
        /// <summary>
        /// 获取校验类名，子类重写
        /// </summary>
        /// <returns></returns>
        public virtual string GetValidatorName()
        {
            return "";
        }
        /// <summary>
        /// 获取校验类完整名，子类重写
        /// </summary>
        /// <returns></returns>
        public virtual string GetValidatorNodeFullName()
        {
            return "";
        }
        public string ObjectPath
        {
            get
            {
                StringBuilder sb = new StringBuilder(200);
                // An Owner equal to this object is treated as a root, which ends the recursion;
                // otherwise the result is the owner's ObjectPath, the separator and then
                // MemberName, for example Process, separator, Steps.
                if (owner != null && !Object.Equals(this, owner))
                {
                    sb.Append(owner.ObjectPath);
                    sb.Append(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator);
                }
                sb.Append(this.MemberName);
                return sb.ToString();
            }
        }
        private bool ignoreObjectPathName = false;
        public string ObjectPathName
        {
            get
            {
                StringBuilder sb = new StringBuilder(200);
                bool noRootFlag = (owner != null && !Object.Equals(this, owner));
                if (noRootFlag)
                {
                    sb.Append(owner.ObjectPathName);
                }
                string nameResources = null;
                // With IgnoreObjectPathName set, this node adds no name, and its path name is its
                // owner's path name.
                if (!IgnoreObjectPathName)
                {
                    // This reflects on Owner's type by MemberName. Without an Owner, or for a name
                    // that matches no property, such as the indexed Steps["a"], no resource is read.
                    var property = (this.Owner == null || this.MemberName == null) ? null : this.Owner.GetType().GetProperty(this.MemberName);
                    nameResources = property == null ? null : VALRELIO.Workflow.Common.Resources.ProcessValidationNameResources.GetNameResources(
                    property.DeclaringType.FullName + "." + this.MemberName);
                    // A missing resource falls back to MemberName, and a resource equal to
                    // ProcessPathNull yields an empty name, which leaves this segment out of the
                    // display path.
                    nameResources = string.IsNullOrEmpty(nameResources) ? this.MemberName : (nameResources == VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathNull) ? "" : nameResources;
                }
                // A separator follows the owner's name only when this node contributes a name and
                // the owner does not ignore its own; the next step may add another, and
                // ResultFormatKey later collapses repeated separators in result captions.
                if (noRootFlag)
                {
                    if (owner == null || !owner.IgnoreObjectPathName)
                    {
                        if (!string.IsNullOrEmpty(nameResources))
                        {
                            sb.Append(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(nameResources))
                {
                    // The name is appended as it is when nothing precedes it or when it already
                    // starts with the separator; otherwise a separator is put in front of it.
                    if (sb.Length == 0 || nameResources.Substring(0, VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator.Length) == VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator)
                    {
                        sb.Append(nameResources);
                    }
                    else
                    {
                        sb.Append(VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathSeparator + nameResources);
                    }
                }
                return sb.ToString();
            }
        }
        public bool IgnoreObjectPathName
        {
            get { return ignoreObjectPathName; }
            set
            {
                ignoreObjectPathName = value;
            }
        }
        /// <summary>
        /// 复制所有权信息到目标节点，只复制有权对象的数据信息
        /// </summary>
        /// <param name="target"></param>
        public void CloneOwnerTo(VALRELIO.Workflow.Common.Validators.IOwnerAware target)
        {
            // A null target is ignored; otherwise the target takes the same four links and so
            // resolves to the same place in the tree as this dictionary.
            if (target != null)
            {
                target.Owner = Owner;
                target.MemberName = MemberName;
                target.GroupOwner = GroupOwner;
                target.GroupMemberName = GroupMemberName;
            }
        }

    }
}
