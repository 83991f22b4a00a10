// Stand-in for the maker's validation runtime (VALRELIO.Runtime.Validation): a small working
// replacement written from the library's calls, not the original.
using System;

namespace VALRELIO.Runtime.Validation.Validators
{
    /// <summary>
    /// Marks a property with the validator that checks its value.
    /// </summary>
    public abstract class ValidatorAttribute : Attribute
    {
        protected abstract Validator DoCreateValidator(Type targetType);

        internal Validator CreateValidator(Type targetType)
        {
            return DoCreateValidator(targetType);
        }
    }

    public abstract class ValueValidatorAttribute : ValidatorAttribute
    {
        public bool Negated { get; set; }
    }

    /// <summary>
    /// A validator whose check, and default message, can be turned around by Negated.
    /// </summary>
    public abstract class ValueValidator : Validator
    {
        private bool _negated;

        protected ValueValidator(string messageTemplate, string tag, bool negated)
            : base(messageTemplate, tag)
        {
            _negated = negated;
        }

        public bool Negated
        {
            get { return _negated; }
        }

        protected override string DefaultMessageTemplate
        {
            get { return _negated ? DefaultNegatedMessageTemplate : DefaultNonNegatedMessageTemplate; }
        }

        protected abstract string DefaultNegatedMessageTemplate { get; }

        protected abstract string DefaultNonNegatedMessageTemplate { get; }
    }
}
