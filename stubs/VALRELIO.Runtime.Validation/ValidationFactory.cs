// Stand-in for the maker's validation runtime (VALRELIO.Runtime.Validation): a small working
// replacement written from the library's calls, not the original.
using System;
using System.Collections.Generic;
using System.Reflection;
using VALRELIO.Runtime.Validation.Reflection;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// Gives the location of a member's results: value is the object that holds the member.
    /// </summary>
    public interface IValidationResultKeyCreator
    {
        ValidationURI CreateKey(object value, IMember member, object target, IType type, string memberName);
    }

    /// <summary>
    /// Builds validators from the ValidatorAttributes on a type's public properties.
    /// </summary>
    public static class ValidationFactory
    {
        public static IValidationResultKeyCreator KeyCreator { get; set; }

        /// <summary>
        /// The attributes carry no rule set, so every rule set gets the same validators.
        /// </summary>
        public static Validator CreateValidator(Type targetType, string ruleset)
        {
            return CreateValidatorFromAttributes(targetType);
        }

        public static Validator CreateValidatorFromAttributes(Type targetType)
        {
            return new PropertiesValidator(targetType);
        }

        /// <summary>
        /// Runs, for each property that carries validator attributes, those validators on the
        /// property's value, with the object as current target and the key creator's location.
        /// </summary>
        private class PropertiesValidator : Validator
        {
            private List<KeyValuePair<PropertyInfo, List<Validator>>> _members = new List<KeyValuePair<PropertyInfo, List<Validator>>>();

            public PropertiesValidator(Type targetType)
                : base(null, null)
            {
                foreach (PropertyInfo property in targetType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    {
                        continue;
                    }
                    List<Validator> validators = new List<Validator>();
                    foreach (ValidatorAttribute attribute in property.GetCustomAttributes(typeof(ValidatorAttribute), false))
                    {
                        validators.Add(attribute.CreateValidator(property.PropertyType));
                    }
                    if (validators.Count > 0)
                    {
                        _members.Add(new KeyValuePair<PropertyInfo, List<Validator>>(property, validators));
                    }
                }
            }

            protected override string DefaultMessageTemplate
            {
                get { return ""; }
            }

            protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
            {
                if (objectToValidate == null)
                {
                    return;
                }
                foreach (KeyValuePair<PropertyInfo, List<Validator>> member in _members)
                {
                    object value = member.Key.GetValue(objectToValidate, null);
                    ValidationURI uri = null;
                    if (KeyCreator != null)
                    {
                        MemberType memberType = new MemberType(member.Key);
                        uri = KeyCreator.CreateKey(objectToValidate, memberType, objectToValidate, memberType, member.Key.Name);
                    }
                    foreach (Validator validator in member.Value)
                    {
                        validator.ValidateMember(value, objectToValidate, uri ?? validationUri, validationResults);
                    }
                }
            }
        }

        private class MemberType : IMember, IType
        {
            private PropertyInfo _property;

            public MemberType(PropertyInfo property)
            {
                _property = property;
            }

            public string FullName
            {
                get { return _property.DeclaringType.FullName; }
            }
        }
    }
}
