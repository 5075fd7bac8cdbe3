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

	/// <summary>
	/// Writes to the engine's log by level.
	/// </summary>
	public static class Debug
	{
		public static void Log (object msg) {
			Output (new LogObj { lv = DebugLogType.Normal, msg = msg.ToString () });
		}

		public static void LogError (object msg) {
			Output (new LogObj { lv = DebugLogType.Error, msg = msg.ToString () });
		}

		static void Output (LogObj log) {
			if (log.lv == DebugLogType.Error) {
				UnityEngine.Debug.LogError (log.msg);
			} else {
				UnityEngine.Debug.Log (log.msg);
			}
		}
	}
}
