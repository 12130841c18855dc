using System;
using System.Diagnostics;

namespace Rentetia.Utility.Mail
{
	public sealed class Log
	{
		/// <summary>
		/// Writes the error message to the event log and if that fails writes the text to the console.
		/// </summary>
		public static void LogEvent(EventLogEntryType type, string message)
		{
			// Logging must never throw; a failure to write the entry is itself logged, and any
			// further failure is swallowed.
			try
			{
				EventLog.WriteEntry("News Feed Service", message, type);
			}
			catch (Exception e)
			{
				try
				{
					// The second attempt records the logging exception rather than the original
					// message, which is lost.
					EventLog.WriteEntry("News Feed Service", e.ToString(),
					EventLogEntryType.Error);
					Console.WriteLine( e.ToString() );
				}
				catch
				{
				}
			}
		}
	}
}
