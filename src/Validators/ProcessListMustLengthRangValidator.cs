/*
 * Checks that a measured length lies within an inclusive range, and records one result naming the
 * member when it does not. The length is a number's rounded value, a string's character count or a
 * collection's Count; null and any other type measure 0. The bounds also pick the message
 * template. Int32.MinValue and Int32.MaxValue are treated as an open lower or upper bound, and
 * equal bounds as an exact length. MustLengthType selects the input-flow, output-flow or base
 * wording.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using System.Collections;
using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Common.Validators;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessListMustLengthRangValidator : Validator
    {
        /// <summary>
        /// _mustLengthType affects only the message; both length bounds are inclusive.
        /// </summary>
        private MustLengthType _mustLengthType;
        private int _iMinLength;
        private int _iMaxLength;
        private bool _needGetTarget;

        /// <summary>
        /// Constructors without a maximum set both bounds to iMinLength, so they demand an exact
        /// length: a value of 2 passes only a length of exactly 2.
        /// </summary>
        public ProcessListMustLengthRangValidator(int iMinLength)
            : this(MustLengthType.Base, iMinLength, iMinLength, false)
        { }

        public ProcessListMustLengthRangValidator(int iMinLength, bool needGetTarget)
            : this(MustLengthType.Base, iMinLength, iMinLength, needGetTarget)
        { }

        public ProcessListMustLengthRangValidator(MustLengthType mustLengthType, int iMinLength)
            : this(mustLengthType, iMinLength, iMinLength, false)
        { }

        public ProcessListMustLengthRangValidator(MustLengthType mustLengthType, int iMinLength, bool needGetTarget)
            : this(mustLengthType, iMinLength, iMinLength, needGetTarget)
        { }

        public ProcessListMustLengthRangValidator(MustLengthType mustLengthType, int iMinLength, int iMaxLength)
            : this(mustLengthType, iMinLength, iMaxLength, false)
        { }

        public ProcessListMustLengthRangValidator(MustLengthType mustLengthType, int iMinLength, int iMaxLength, bool needGetTarget)
            : base(null, null)
        {
            _mustLengthType = mustLengthType;
            _iMinLength = iMinLength;
            _iMaxLength = iMaxLength;
            _needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListMustLengthRangValidator Begin", "VALRELIO.Workflow.Process.Validators");
            object obj = objectToValidate;
            if (this._needGetTarget)
            {
                obj = currentTarget;
            }

            int iMustLength = 0;
            if (obj != null)
            {
                // Only int, double and float are read as numbers; Convert.ToInt32 rounds, so 2.6
                // gives 3, a value outside the Int32 range throws, and a long or decimal falls
                // through to 0.
                if (obj is int || obj is double || obj is float)
                {
                    iMustLength = Convert.ToInt32(obj);
                }
                else if (obj is string)
                {
                    iMustLength = ((string)obj).Length;
                }
                else if (obj is ICollection)
                {
                    // Any ICollection is measured by Count; an enumerable that is not an
                    // ICollection measures 0.
                    iMustLength = ((ICollection)obj).Count;
                }
            }
            // Example: bounds 1 and Int32.MaxValue with an empty string measure 0, and 1 > 0
            // fails; a null value also measures 0, so it fails any range with a positive minimum.
            if (this._iMinLength > iMustLength
                || iMustLength > this._iMaxLength)
            {
                // The name comes from currentTarget, not from the measured value: its validator
                // name, else its MemberName when that is empty, else an empty string when
                // currentTarget is not IOwnerAware.
                string name = "";
                if (currentTarget is IOwnerAware)
                {
                    name = (currentTarget as IOwnerAware).GetValidatorName();
                    if (string.IsNullOrEmpty(name))
                    {
                        name = (currentTarget as IOwnerAware).MemberName;
                    }
                }
                // The template placeholders receive, in order, the minimum, the maximum and the
                // name.
                LogValidationResult(validationResults,
                    GetMessage(objectToValidate, validationUri, 
                        new string[] { _iMinLength.ToString(), _iMaxLength.ToString(), name }),
                    currentTarget, validationUri);
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListMustLengthRangValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                // Within each flow type the tests run in a fixed order. Equal bounds come first,
                // so (0,0) gets the must-be-empty wording. Next, an Int32.MinValue minimum gives a
                // maximum-only message. Next, an Int32.MaxValue maximum gives a minimum-only
                // message, with separate wording when that minimum is 1. Anything else gets the
                // full-range message.
                if (_mustLengthType == MustLengthType.InputFlow)
                {
                    if (_iMinLength == _iMaxLength)
                    {
                        if (_iMinLength == 0)
                        {
                            return ProcessValidationResources.ProcessInputMustNullOrEmptyDefaultMessageTemplate;
                        }
                        else
                        {
                            return ProcessValidationResources.ProcessInputMustLengthDefaultMessageTemplate;
                        }
                    }
                    else if (_iMinLength == Int32.MinValue)
                    {
                        return ProcessValidationResources.ProcessInputMustLengthMaxDefaultMessageTemplate;
                    }
                    else if (_iMaxLength == Int32.MaxValue)
                    {
                        if (_iMinLength == 1)
                        {
                            return ProcessValidationResources.ProcessInputMustLengthMinOneDefaultMessageTemplate;
                        }
                        else
                        {
                            return ProcessValidationResources.ProcessInputMustLengthMinDefaultMessageTemplate;
                        }
                    }
                    else
                    {
                        return ProcessValidationResources.ProcessInputMustLengthRangDefaultMessageTemplate;
                    }
                }
                else if (_mustLengthType == MustLengthType.OutputFlow)
                {
                    if (_iMinLength == _iMaxLength)
                    {
                        if (_iMinLength == 0)
                        {
                            return ProcessValidationResources.ProcessOutputMustNullOrEmptyDefaultMessageTemplate;
                        }
                        else
                        {
                            return ProcessValidationResources.ProcessOutputMustLengthDefaultMessageTemplate;
                        }
                    }
                    else if (_iMinLength == Int32.MinValue)
                    {
                        return ProcessValidationResources.ProcessOutputMustLengthMaxDefaultMessageTemplate;
                    }
                    else if (_iMaxLength == Int32.MaxValue)
                    {
                        if (_iMinLength == 1)
                        {
                            return ProcessValidationResources.ProcessOutputMustLengthMinOneDefaultMessageTemplate;
                        }
                        else
                        {
                            return ProcessValidationResources.ProcessOutputMustLengthMinDefaultMessageTemplate;
                        }
                    }
                    else
                    {
                        return ProcessValidationResources.ProcessOutputMustLengthRangDefaultMessageTemplate;
                    }
                }
                else
                {
                    // The base wording has no empty or minimum-of-one cases; (0,0) gets the
                    // exact-length template.
                    if (_iMinLength == _iMaxLength)
                    {
                        return ProcessValidationResources.ProcessMustLengthDefaultMessageTemplate;
                    }
                    else if (_iMinLength == Int32.MinValue)
                    {
                        return ProcessValidationResources.ProcessMustLengthMaxDefaultMessageTemplate;
                    }
                    else if (_iMaxLength == Int32.MaxValue)
                    {
                        return ProcessValidationResources.ProcessMustLengthMinDefaultMessageTemplate;
                    }
                    else
                    {
                        return ProcessValidationResources.ProcessMustLengthRangDefaultMessageTemplate;
                    }
                }
            }
        }
    }
}
