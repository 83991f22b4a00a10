/*
 * Flags a list of SequenceFlow connections in which two entries share an end: the same SourceID
 * when built for inputs, the same TargetID when built for outputs. Every pair is compared and a
 * match clears a flag. One result is logged per call, however many duplicates exist. The value
 * comes from objectToValidate or, when requested, from currentTarget, and anything that is not a
 * List<SequenceFlow> passes. The message template follows the same input or output choice, and the
 * begin and end log lines share a per-call GUID.
 */
using System;
using System.Collections.Generic;

using VALRELIO.Workflow.Common.Resources;

using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessListUnitRepeatValidator : Validator
    {
        /// <summary>
        /// True compares SourceID values and picks the input-repeat message; false compares
        /// TargetID values and picks the output-repeat message.
        /// </summary>
        private bool _bInput;
        /// <summary>
        /// True reads currentTarget instead of objectToValidate.
        /// </summary>
        private bool _needGetTarget;

        public ProcessListUnitRepeatValidator(bool bInput) : this(bInput, false)
        {
        }

        public ProcessListUnitRepeatValidator(bool bInput, bool needGetTarget) : base(null, null)
        {
            _bInput = bInput;
            _needGetTarget = needGetTarget;
        }

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListUnitRepeatValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object objToValidate = objectToValidate;
            if (_needGetTarget)
            {
                objToValidate = currentTarget;
            }
            // The as cast yields null for a null value or any other type, and the loop condition
            // then ends the scan at once.
            List<SequenceFlow> list = objToValidate as List<SequenceFlow>;
            bool types = true;
            // Compares each pair once: with 3 connections it checks (0,1), (0,2) and (1,2). A list
            // of 0 or 1 items, or no list of connections, never fails.
            for (int i = 0; list != null && i < list.Count - 1; i++)
            {
                for (int j = i + 1; j < list.Count; j++)
                {
                    if (_bInput)
                    {
                        // Example in input mode: SourceIDs A, B, A match on the pair (0,2), so one
                        // result is logged.
                        if (list[i].SourceID == list[j].SourceID)
                        {
                            types = false;
                            // This leaves only the inner loop. Later rows still run, but types
                            // cannot become true again, so the outcome is unchanged.
                            break;
                        }
                    }
                    else
                    {
                        if (list[i].TargetID == list[j].TargetID)
                        {
                            types = false;
                            break;
                        }
                    }
                }
            }

            if (!types)
            {
                // The message is built from objectToValidate even when currentTarget was the list
                // checked.
                LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListUnitRepeatValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                if (_bInput)
                {
                    return ProcessValidationResources.ProcessListInputUnitRepeatDefaultMessageTemplate;
                }
                return ProcessValidationResources.ProcessListOutputUnitRepeatDefaultMessageTemplate;
            }
        }
    }
}
