/*
 * Keeps a list's items linked to their index in an owner tree. An item placed in the list gets the
 * list's Owner, a MemberName made of the list's MemberName plus [index], the list as GroupOwner
 * and its index as GroupMemberName. An item taken out has all four links nulled. Because indexes
 * shift, every operation that moves items relinks the affected range after the base operation has
 * run, passing no old value so that the links are overwritten. All link changes pass through
 * OnProcessObjectFieldChanged, and they stop entirely when the constructor flag is set.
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
    public class ProcessList<TValue> : List<TValue>, VALRELIO.Workflow.Common.Validators.IOwnerAware where TValue : class, VALRELIO.Workflow.Common.Validators.IOwnerAware
    {
        /// <summary>
        /// When true, no item's links are ever touched and the list behaves like a plain List; only
        /// the constructors set it.
        /// </summary>
        private bool IgoreUpdateOwner = false;
        public ProcessList(bool igoreUpdateOwner = false)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        /// <summary>
        /// The base constructor copies the items without going through this type's Add, so they are
        /// not linked to this list.
        /// </summary>
        public ProcessList(IEnumerable<TValue> collection, bool igoreUpdateOwner = false)
            : base(collection)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        public ProcessList(int capacity, bool igoreUpdateOwner = false)
            : base(capacity)
        {
            IgoreUpdateOwner = igoreUpdateOwner;
        }
        /// <summary>
        /// Like the other members here, this hides the base method, so links are kept only when
        /// calls go through a ProcessList-typed reference. After base.Add the new item sits at
        /// Count - 1, so an item added to a two-item list named Steps becomes Steps[2].
        /// </summary>
        public void Add(TValue item)
        {
            base.Add(item);
            OnProcessObjectFieldChanged(null, item, this.Count - 1);
        }
        public void AddRange(IEnumerable<TValue> collection)
        {
            // The count before the add is the first new index; adding three items to a list of two
            // links indexes 2 to 4.
            int oldindex = this.Count;
            base.AddRange(collection);
            AllObjectFieldChanged(oldindex, Count);
        }
        public void Clear()
        {
            //对节点所有的值清空
            AllObjectFieldClear();
            // The items are unlinked first, while they can still be read by index.
            base.Clear();
        }
        public void Insert(int index, TValue item)
        {
            base.Insert(index, item);
            // Inserting shifts every later item up by one, so everything from index to the end is
            // relinked; inserting X at 1 into A, B, C makes X [1], B [2] and C [3].
            AllObjectFieldChanged(index, Count);
        }
        public void InsertRange(int index, IEnumerable<TValue> collection)
        {
            base.InsertRange(index, collection);
            // The inserted items and every item pushed up behind them are relinked with their new
            // indexes.
            AllObjectFieldChanged(index, Count);
        }
        public bool Remove(TValue item)
        {
            // Only an item of this list loses its owner links.
            if (Contains(item))
                OnProcessObjectFieldChanged(item, null, null);
            // IndexOf finds the same first match that base.Remove removes, so oldindex is where
            // later items start moving down; for an absent item it is -1, and the relink is
            // skipped because Remove returns false.
            int oldindex = IndexOf(item);
            bool result = base.Remove(item);
            if (result)
                AllObjectFieldChanged(oldindex, Count);
            return result;
        }
        public void RemoveAt(int index)
        {
            // Reading this[index] first means an out-of-range index throws before anything is
            // unlinked or removed. For A, B, C, RemoveAt(0) unlinks A, and then B becomes [0] and
            // C becomes [1].
            OnProcessObjectFieldChanged(this[index], null, null);
            base.RemoveAt(index);
            AllObjectFieldChanged(index, Count);
        }
        public void RemoveRange(int index, int count)
        {
            // The removed range is unlinked while it is still in place; the items that then move
            // down are relinked from index to the end.
            AllObjectFieldClear(index, index + count);
            base.RemoveRange(index, count);
            AllObjectFieldChanged(index, Count);
        }
        public void Reverse()
        {
            base.Reverse();
            // A reverse or sort of the whole list can move any item, so every item is relinked.
            AllObjectFieldChanged();
        }
        public void Reverse(int index, int count)
        {
            base.Reverse(index, count);
            // Relinks from index to the end of the list, which covers the reversed range and the
            // unchanged items after it.
            AllObjectFieldChanged(index, Count);
        }
        public void Sort()
        {
            base.Sort();
            AllObjectFieldChanged();
        }
        public void Sort(Comparison<TValue> comparison)
        {
            base.Sort(comparison);
            AllObjectFieldChanged();
        }
        public void Sort(IComparer<TValue> comparer)
        {
            base.Sort(comparer);
            AllObjectFieldChanged();
        }
        public void Sort(int index, int count, IComparer<TValue> comparer)
        {
            base.Sort(index, count, comparer);
            // Only items from index onward can have moved, so the relink starts there.
            AllObjectFieldChanged(index, Count);
        }
        private void AllObjectFieldChanged()
        {
            for (int i = 0; i < Count; i++)
            {
                OnProcessObjectFieldChanged(null, this[i], i);
            }
        }
        /// <summary>
        /// Relinks items in the half-open range [iMin, iMax); every caller passes Count as iMax.
        /// </summary>
        private void AllObjectFieldChanged(int iMin, int iMax)
        {
            for (int i = iMin; i < iMax; i++)
            {
                OnProcessObjectFieldChanged(null, this[i], i);
            }
        }
        private void AllObjectFieldClear()
        {
            for (int i = 0; i < Count; i++)
            {
                OnProcessObjectFieldChanged(this[i], null, null);
            }
        }
        /// <summary>
        /// Unlinks items in [iMin, iMax) without removing them; RemoveRange calls this before the
        /// base removal.
        /// </summary>
        private void AllObjectFieldClear(int iMin, int iMax)
        {
            for (int i = iMin; i < iMax; i++)
            {
                OnProcessObjectFieldChanged(this[i], null, null);
            }
        }
        public TValue this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                //相等赋值操作
                if (Object.Equals(value, base[index]))
                    return;
                // An item equal to the current one by the item type's Equals is neither stored nor
                // relinked; otherwise the old item is unlinked and the new one is linked under the
                // same index.
                var oldvalue = base[index];
                base[index] = value;
                OnProcessObjectFieldChanged(oldvalue, value, index);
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
                // The item's Owner is the list's Owner, so the item's ObjectPath reaches the list
                // only through its indexed MemberName; the list itself becomes GroupOwner.
                newValue.Owner = Owner;
                // Keys here are int indexes and are written without quotes: MemberName Steps and
                // index 2 give Steps[2].
                newValue.MemberName = MemberName + "[" + key + "]";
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
                // An Owner equal to this list counts as a root and stops the recursion; otherwise
                // the owner's ObjectPath and a separator come before MemberName.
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
                // noRootFlag marks a list whose display path continues from its owner's display
                // path.
                bool noRootFlag = (owner != null && !Object.Equals(this, owner));
                if (noRootFlag)
                {
                    sb.Append(owner.ObjectPathName);
                }
                string nameResources = null;
                if (!IgnoreObjectPathName)
                {
                    // This reflects on Owner's type by MemberName. Without an Owner, or for a name
                    // that matches no property, such as one that includes an index like [0], no
                    // resource is read.
                    var property = (this.Owner == null || this.MemberName == null) ? null : this.Owner.GetType().GetProperty(this.MemberName);
                    nameResources = property == null ? null : VALRELIO.Workflow.Common.Resources.ProcessValidationNameResources.GetNameResources(
                    property.DeclaringType.FullName + "." + this.MemberName);
                    // A missing resource falls back to MemberName, and a resource equal to
                    // ProcessPathNull gives an empty name, so the list adds no segment.
                    nameResources = string.IsNullOrEmpty(nameResources) ? this.MemberName : (nameResources == VALRELIO.Workflow.Common.Validators.ProcessPath.ProcessPathNull) ? "" : nameResources;
                }
                if (noRootFlag)
                {
                    // The separator after the owner's part is added only when the owner's name is
                    // not ignored and this list contributes a name.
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
                    // The name goes in as it is when the builder is empty or the name already
                    // begins with the separator; otherwise a separator is put before it.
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
            // A null target is ignored; a non-null one receives this list's four ownership links,
            // not links pointing at the list.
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
