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
			UnityEngine.Debug.Log (msg);
		}

		public static void LogError (object msg) {
			UnityEngine.Debug.LogError (msg);
		}
	}
}
