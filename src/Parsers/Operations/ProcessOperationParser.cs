/*
 * Parsers for operation elements, built in two layers. ProcessOperationParser reads and writes
 * three process attributes: "processCode", "processVersion" and "data". TaskOperationParser adds
 * "unitCode", "remark" and "result". Each concrete parser supplies its operation object, and a few
 * add one attribute of their own. Every attribute defaults to an empty string, and each override
 * handles the base attributes before its own.
 */
namespace VALRELIO.Workflow.Process.Parsers.Operations
{
	using VALRELIO.Workflow.Process.Operations;

	///<summary>
	///表示流程操作节点解析器的虚类。<see cref="ProcessOperation"/>
	///</summary>
	public abstract class ProcessOperationParser : ParserImpl
	{
		
		/// <summary>
		/// Sets the three process attributes with no base call, so these are the first attributes
		/// any operation parser reads.
		/// </summary>
		protected override void DoParseAttribute()
		{
			ProcessOperation.ProcessCode = _content.GetAttributeStringValue("processCode", "");
			ProcessOperation.ProcessVersion = _content.GetAttributeStringValue("processVersion", "");
			ProcessOperation.Data = _content.GetAttributeStringValue("data", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("processCode", ProcessOperation.ProcessCode, "");
			_content.SetAttributeStringValue("processVersion", ProcessOperation.ProcessVersion, "");
			_content.SetAttributeStringValue("data", ProcessOperation.Data, "");
		}

		public ProcessOperation ProcessOperation
		{
			get
			{
				return (ProcessOperation)Object;
			}
		}
	}

	/// <summary>
	/// The abort operation on a process only; it has the same attributes.
	/// </summary>
	public class AbortOperation2Parser : ProcessOperationParser
	{
		/// <summary>
		/// Carries only the three process attributes, since no attribute step is overridden.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new AbortOperation2();
		}
	}

	///<summary>
	///作废操作的解析器
	///</summary>
	public class AbortOperationParser : ProcessOperationParser
	{
		/// <summary>
		/// An abort operation is likewise read and written with just the three process attributes.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new AbortOperation();
		}
		
		public AbortOperation AbortOperation
		{
			get
			{
				return (AbortOperation)Object;
			}
		}
	}
	
	///<summary>
	///<para>
	///	表示任务操作节点的解析器虚类。
	///</para>
	///	<see cref="AdvanceOperation"/>
	///	<see cref="BackOperation"/>
	///	<see cref="TransOperation"/>
	///</summary>
	public abstract class TaskOperationParser : ProcessOperationParser
	{
		/// <summary>
		/// Reads the process attributes first, then the three task attributes, so a task operation
		/// carries six attributes in all.
		/// </summary>
		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			
			TaskOperation.UnitCode = _content.GetAttributeStringValue("unitCode", "");
			TaskOperation.Remark = _content.GetAttributeStringValue("remark", "");
			TaskOperation.Result = _content.GetAttributeStringValue("result", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			
			_content.SetAttributeStringValue("unitCode", TaskOperation.UnitCode, "");
			_content.SetAttributeStringValue("remark", TaskOperation.Remark, "");
			_content.SetAttributeStringValue("result", TaskOperation.Result, "");
		}
		
		public TaskOperation TaskOperation
		{
			get
			{
				return (TaskOperation)Object;
			}
		}
	}

    #region AdvanceOperation
    /// <summary>
	/// 转向操作节点解析器。
	/// </summary>
	public class AdvanceOperationParser : TaskOperationParser
	{
		/// <summary>
		/// Adds nothing to the task attributes: an advance element reads processCode,
		/// processVersion, data, unitCode, remark and result.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new AdvanceOperation();
		}

		public AdvanceOperation AdvanceOperation
		{
			get
			{
				return (AdvanceOperation)Object;
			}
		}
	}
	#endregion
	
  #region BackOperation
	///<summary>
	///退回操作节点解析器
	///</summary>
	public class BackOperationParser : TaskOperationParser
	{
		/// <summary>
		/// A back operation has the same six attributes as an advance operation and differs only in
		/// the object it creates.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new BackOperation();
		}
		
		public BackOperation BackOperation
		{
			get
			{
				return (BackOperation)Object;
			}
		}
	}
	#endregion

  #region PlayOperation
	///<summary>
	///<para>
	///	流程开始操作节点的解析器。
	///</para>
	///<para>
	///	<seealso cref="PlayOperation"/>
	///</para>
	///</summary>
	public class PlayOperationParser : ProcessOperationParser
	{
		/// <summary>
		/// Derives from ProcessOperationParser, not TaskOperationParser, so a play operation has no
		/// unit, remark or result attributes.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new PlayOperation();
		}

		public PlayOperation PlayOperation
		{
			get
			{
				return (PlayOperation)Object;
			}
		}
	}
	#endregion

    #region StartAndAdvanceOperation
	///<summary>
	///开始并向下操作节点的解析器。
	///</summary>
	public class StartAndAdvanceOperationParser : ProcessOperationParser
	{
		/// <summary>
		/// Also a process-level operation, with one extra attribute, so it carries four in all.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new StartAndAdvanceOperation();
		}

		/// <summary>
		/// The name is the third part of the command.
		/// </summary>
		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			StartOperation.Name = _content.GetAttributeStringValue("name", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("name", StartOperation.Name, "");
		}

		/// <summary>
		/// The property is named StartOperation but casts to StartAndAdvanceOperation; it is
		/// separate from StartOperationParser's property of the same name.
		/// </summary>
		public StartAndAdvanceOperation StartOperation
		{
			get
			{
				return (StartAndAdvanceOperation)Object;
			}
		}
	}
	#endregion
	
  #region ScriptOperation
	///<summary>
	///<para>
	///	脚本操作节点解析器。
	///</para>
	///<para>
	///	<seealso cref="ScriptOperation"/>
	///</para>
	///</summary>
	public class ScriptOperationParser : ProcessOperationParser
	{
		protected override object DoCreateObject()
		{
			return new ScriptOperation();
		}

		/// <summary>
		/// The "expr" attribute fills Expression2 and is read after the three process attributes.
		/// </summary>
		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			ScriptOperation.Expression2 = _content.GetAttributeStringValue("expr", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("expr", ScriptOperation.Expression2, "");
		}
		
		public ScriptOperation ScriptOperation
		{
			get
			{
				return (ScriptOperation)Object;
			}
        }
	}
    #endregion

    #region StartOperation
	/// <summary>
	/// Reads and writes the process attributes and the process name, the third part of the
	/// command.
	/// </summary>
	public class StartOperationParser : ProcessOperationParser
	{
		protected override object DoCreateObject()
		{
			return new StartOperation();
		}

		/// <summary>
		/// "processName" is read after the process attributes and fills ProcessName, giving four
		/// attributes in all.
		/// </summary>
		protected override void DoParseAttribute()
		{
			base.DoParseAttribute();
			StartOperation.ProcessName = _content.GetAttributeStringValue("processName", "");
		}

		protected override void DoSerialize()
		{
			base.DoSerialize();
			_content.SetAttributeStringValue("processName", StartOperation.ProcessName, "");
		}

		public StartOperation StartOperation
		{
			get
			{
				return (StartOperation)Object;
			}
		}
	}
    #endregion
	    
  #region PauseOperation	
	/// <summary>
	/// Pause, delete and refresh operations carry only the three process attributes.
	/// </summary>
	public class PauseOperationParser : ProcessOperationParser
	{
		protected override object DoCreateObject()
		{
			return new PauseOperation();
		}

		public PauseOperation PauseOperation
		{
			get
			{
				return (PauseOperation)Object;
			}
		}
	}
	#endregion
	    
  #region DeleteOperation	
	public class DeleteOperationParser : ProcessOperationParser
	{
		protected override object DoCreateObject()
		{
			return new DeleteOperation();
		}
		
		public DeleteOperation DeleteOperation
		{
			get
			{
				return (DeleteOperation)Object;
			}
		}
	}
	#endregion
	
  #region RefreshOperation	
	public class RefreshOperationParser : ProcessOperationParser
	{
		protected override object DoCreateObject()
		{
			return new RefreshOperation();
		}

		public RefreshOperation RefreshOperation
		{
			get
			{
				return (RefreshOperation)Object;
			}
		}
	}
    #endregion
    
  #region TransOperation	
	/// <summary>
	/// 活动转办操作节点解析器。
	/// </summary>
	public class TransOperationParser : TaskOperationParser
	{
		/// <summary>
		/// Task-level like advance and back, so a TransOperation also reads the six task and
		/// process attributes.
		/// </summary>
		protected override object DoCreateObject()
		{
			return new TransOperation();
		}

		public TransOperation TransOperation
		{
			get
			{
				return (TransOperation)Object;
			}
		}
	}
    #endregion
	
  #region SignalOperation
	/// <summary>
	/// A signal operation has only the three process attributes; no signal-specific attribute is
	/// read or written here.
	/// </summary>
	public class SignalOperationParser : ProcessOperationParser
	{
		protected override object DoCreateObject()
		{
			return new SignalOperation();
		}
		
		public SignalOperation SignalOperation
		{
			get
			{
				return (SignalOperation)Object;
			}
		}
	}
	#endregion
}
