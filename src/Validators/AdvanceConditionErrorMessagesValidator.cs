/*
 * Flags an AdvanceRule whose advance condition is set to something other than "true" yet has no
 * error messages. It inspects currentTarget rather than objectToValidate, and a target that is
 * null or is not an AdvanceRule passes with no result. At most one result is logged per call; its
 * text is built from objectToValidate and the resource template below. The begin and end log lines
 * share a fresh GUID, so the pair for one call can be matched.
 */
using System;

using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Resources;

namespace VALRELIO.Workflow.Process.Validators
{
    public class AdvanceConditionErrorMessagesValidator : Validator
    {
        public AdvanceConditionErrorMessagesValidator() : base(null, null) { }        

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " AdvanceConditionErrorMessagesValidator Begin", "VALRELIO.Workflow.Process.Validators");

            object objToValidate = currentTarget;
            if (objToValidate != null)
            {
                Rules.AdvanceRule rule = objToValidate as Rules.AdvanceRule;
                if (rule != null)
                {
                    // An empty condition, or "true" in any letter case, needs no messages: "TRUE"
                    // passes, while "x > 1" goes on to the message check.
                    if (!string.IsNullOrEmpty(rule.AdvanceCondition.Value)
                        && !string.Equals(rule.AdvanceCondition.Value, "true", StringComparison.OrdinalIgnoreCase))
                    {
                        // A null dictionary, a null Values collection and an empty one all count
                        // as missing messages.
                        if (rule.ErrorMessages == null
                            || rule.ErrorMessages.Values == null
                            || rule.ErrorMessages.Values.Count == 0)
                        {
                            LogValidationResult(validationResults, GetMessage(objectToValidate, validationUri), currentTarget, validationUri);
                        }
                    }
                }              
            }            

            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " AdvanceConditionErrorMessagesValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        protected override string DefaultMessageTemplate
        {
            get
            {
                return ProcessValidationResources.ProcessRuleAdvanceConditionErrorMessages;
            }
        }
    }
}
