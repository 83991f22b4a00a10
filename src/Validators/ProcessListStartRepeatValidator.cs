/*
 * Reports a process node dictionary that holds more than one start event. SubProcessValidate walks
 * the dictionary's values in enumeration order and skips subprocess nodes. It logs one result for
 * every start event after the first, so three start events give two results. Inputs that are null
 * or not a ProcessDictionary<string, Node> record nothing.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Validation;
using VALRELIO.Workflow.Common.Resources;
using VALRELIO.Workflow.Process.Events;
using VALRELIO.Workflow.Process.Activities;

namespace VALRELIO.Workflow.Process.Validators
{
    public class ProcessListStartRepeatValidator : Validator
    {
        public ProcessListStartRepeatValidator()
            : this(false)
        { }

        public ProcessListStartRepeatValidator(bool needGetTarget)
            : base(null, null)
        {
            _needGetTarget = needGetTarget;
        }

        private bool _needGetTarget;

        protected override void DoValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            string doValidateGuid = Guid.NewGuid().ToString();
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListStartRepeatValidator Begin", "VALRELIO.Workflow.Process.Validators");
            object obj = objectToValidate;
            if (this._needGetTarget)
            {
                obj = currentTarget;
            }

            if (obj != null)
            {
                SubProcessValidate(obj, currentTarget, validationUri, validationResults);
            }
            ProcessValidation.ProcessValidationWriteLog(doValidateGuid + " ProcessListStartRepeatValidator End", "VALRELIO.Workflow.Process.Validators");
        }

        private void SubProcessValidate(object objectToValidate, object currentTarget, ValidationURI validationUri, ValidationResults validationResults)
        {
            ProcessDictionary<string, Node> obj = objectToValidate as ProcessDictionary<string, Node>;
            if (obj != null)
            {
                if (obj.Count > 0)
                {
                    bool startSeen = false;
                    IEnumerator<Node> nodes = obj.Values.GetEnumerator();
                    while (nodes.MoveNext())
                    {
                        // A SubProcess node is skipped before the StartEvent test, so it is never
                        // counted as a start.
                        if (nodes.Current is SubProcess)
                        {
                            continue;
                        }
                        else if (nodes.Current is StartEvent)
                        {
                            if (startSeen)
                            {
                                // Each extra start logs against the parent URI with no message
                                // arguments.
                                LogValidationResult(validationResults,
                                    GetMessage(objectToValidate, validationUri, new string[0]),
                                    currentTarget, validationUri);
                            }
                            else
                            {
                                startSeen = true;
                            }
                        }
                    }
                }
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return ProcessValidationResources.ProcessListStartRepeatDefaultMessageTemplate; }
        }
    }
}
