using System.Reflection;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Common.Validators
{
    /// <summary>
    /// Base of the model objects. Each owned child is linked back to this object under the member
    /// name it is held by, which gives every object a path for its validation results.
    /// </summary>
    public class ValueChangedNotifier : IOwnerAware
    {
        [XStreamOmitField]
        private IOwnerAware _owner;
        [XStreamOmitField]
        private string _memberName;
        [XStreamOmitField]
        private IOwnerAware _groupOwner;
        [XStreamOmitField]
        private object _groupMemberName;
        private bool _ignoreObjectPathName = false;

        /// <summary>
        /// 对象子属性改变通知函数：the old child loses its links and the new one is owned by this
        /// object under memberName.
        /// </summary>
        protected void OnProcessObjectFieldChanged(IOwnerAware oldValue, IOwnerAware newValue, string memberName)
        {
            if (oldValue != null)
            {
                oldValue.Owner = null;
                oldValue.MemberName = null;
                oldValue.GroupOwner = null;
                oldValue.GroupMemberName = null;
            }
            if (newValue != null)
            {
                newValue.Owner = this;
                newValue.MemberName = memberName;
                newValue.GroupOwner = null;
                newValue.GroupMemberName = null;
            }
        }

        /// <summary>
        /// 父引用
        /// </summary>
        public IOwnerAware Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public string MemberName
        {
            get { return _memberName; }
            set { _memberName = value; }
        }

        public IOwnerAware GroupOwner
        {
            get { return _groupOwner; }
            set { _groupOwner = value; }
        }

        public object GroupMemberName
        {
            get { return _groupMemberName; }
            set { _groupMemberName = value; }
        }

        /// <summary>
        /// When set, this object adds no caption of its own to ObjectPathName.
        /// </summary>
        public bool IgnoreObjectPathName
        {
            get { return _ignoreObjectPathName; }
            set { _ignoreObjectPathName = value; }
        }

        /// <summary>
        /// 获取校验类名，子类重写
        /// </summary>
        public virtual string GetValidatorName()
        {
            return "";
        }

        /// <summary>
        /// 获取校验类完整名，子类重写：an object that is not a node adds nothing to its owner's name.
        /// </summary>
        public virtual string GetValidatorNodeFullName()
        {
            if (_owner != null && !Equals(this, _owner))
            {
                return _owner.GetValidatorNodeFullName();
            }
            return "";
        }

        /// <summary>
        /// The owner's path, the separator and MemberName; an object that owns itself is a root.
        /// </summary>
        public string ObjectPath
        {
            get
            {
                string path = "";
                if (_owner != null && !Equals(this, _owner))
                {
                    path = _owner.ObjectPath + ProcessPath.ProcessPathSeparator;
                }
                return path + _memberName;
            }
        }

        /// <summary>
        /// The owner's ObjectPathName followed by the caption of this member.
        /// </summary>
        public string ObjectPathName
        {
            get
            {
                string ownerPathName = "";
                if (_owner != null && !Equals(this, _owner))
                {
                    ownerPathName = _owner.ObjectPathName;
                }
                if (IgnoreObjectPathName)
                {
                    return ownerPathName;
                }
                return ProcessPath.Combine(ownerPathName, GetMemberCaption());
            }
        }

        /// <summary>
        /// The name resource of the member, else the member name; ProcessPathNull hides the level.
        /// An item of a list or dictionary takes the caption of the member that holds the list,
        /// followed by its index or key as in MemberName, e.g. Rules[0].
        /// </summary>
        private string GetMemberCaption()
        {
            string member = _memberName ?? "";
            string index = "";
            if (_groupOwner != null && !string.IsNullOrEmpty(_groupOwner.MemberName) && member.StartsWith(_groupOwner.MemberName))
            {
                index = member.Substring(_groupOwner.MemberName.Length);
                member = _groupOwner.MemberName;
            }
            string caption = null;
            PropertyInfo property = _owner == null ? null : _owner.GetType().GetProperty(member);
            if (property != null)
            {
                caption = ProcessValidationNameResources.GetNameResources(property.DeclaringType.FullName + "." + member);
            }
            if (caption == ProcessPath.ProcessPathNull)
            {
                return "";
            }
            return (string.IsNullOrEmpty(caption) ? member : caption) + index;
        }
    }
}
