using UnityEngine;

namespace Garvevik
{
	public enum DebugLogType{
		Normal,
		Warning,
		Error
	};
	
	/// <summary>
	/// Pairs a log message with its severity level.
	/// </summary>
	struct LogObj
	{
		public DebugLogType lv;
		public string msg;
	};
}
