/*
 * Describes a named process property that can be required, carry a default value and a
 * description, and be marked as input, output or both. The input/output role lives in one
 * comma-separated Kind string, which IsInput and IsOutput read by substring match and rewrite when
 * set. ID, Name and Type carry not-null-or-empty validator attributes. GetValidatorName gives the
 * label for the property, using Name and falling back to ID.
 */
using System;
using System.Linq;
using VALRELIO.Workflow.Process.Validators;

namespace VALRELIO.Workflow.Process.Common
{
	//流程属性
	public class Property : NamedValue
	{
		private string _id;
		private bool _must = false;
        private string _defaultValue;
		private string _description;
		/// <summary>
		/// Holds "input", "output", "output,input" or "input,output" when changed through
		/// IsInput/IsOutput, but any string can be set directly.
		/// </summary>
		private string _kind;

        [ProcessNotNullOrEmptyValidator]
        public string ID
		{
			get { return _id; }
			set
			{
				if (value == _id) return;
				_id = value;
			}
		}

		public bool Must
		{
			get { return _must; }
			set { _must = value; }
		}

		public string DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string Kind
		{
			get { return _kind; }
			set { _kind = value; }
		}

		public bool IsInput
		{
			get 
			{
				if(string.IsNullOrEmpty(Kind)) return false;
				// Substring match, so "output,input" and "input,output" both count as input.
				if(Kind.Contains("input")) return true;
				return false;
			}
			set
			{
				if (value)
				{
					// Worked case: Kind "output" with IsInput = true becomes "output,input"; Kind
					// null becomes "input".
					if (string.IsNullOrEmpty(Kind))
					{
						Kind = "input";
					}
					else if (!Kind.Contains("input"))
					{
						Kind += ",input";
					}
				}
				else
				{
					if (string.IsNullOrEmpty(Kind))
					{
						return;
					}
					else if (Kind.Equals("input"))
					{
						Kind = null;
					}
					else
					{
						Kind = "output";
					}
				}				
			}
		}

		public bool IsOutput
		{
			get 
			{
				if (string.IsNullOrEmpty(Kind)) return false;
				if (Kind.Contains("output")) return true;
				return false;
			}
			set
			{
				if (value)
				{
					if (string.IsNullOrEmpty(Kind))
					{
						Kind = "output";
					}
					else if (!Kind.Contains("output"))
					{
						Kind += ",output";
					}
				}
				else
				{
					if (string.IsNullOrEmpty(Kind))
					{
						return;
					}
					else if (Kind.Equals("output"))
					{
						Kind = null;
					}
					else
					{
						Kind = "input";
					}
				}
			}
		}

        public override string GetValidatorName()
        {
            // Name wins; ID is used only when Name is null or empty.
            string result = this.Name;
            if (string.IsNullOrEmpty(result))
            {
                result = this.ID;
            }

            return result;
        }

        /// <summary>
        /// Re-declared over the base member only so the validator attribute can be attached;
        /// storage stays in the base.
        /// </summary>
        [ProcessNotNullOrEmptyValidator]
        new public string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [ProcessNotNullOrEmptyValidator]
        new public string Type
        {
            get { return base.Type; }
            set { base.Type = value; }
        }
	}
}
