/*
 * Writes a message to the Windows event log under one fixed source name. If that write throws, it
 * tries to log the exception itself as an error and echo it to the console, and any failure there
 * is swallowed, so a call to LogEvent never throws.
 */
using System;
using System.Diagnostics;

namespace Rentetia.Utility.NewsService
{
    /// <summary>
    /// This class enables simplified event logging.
    /// </summary>
    public sealed class Log
    {
        #region Methods
        public static void LogEvent(EventLogEntryType type, string message)
        {
            try
            {
                EventLog.WriteEntry("News Feed Service", message, type);
            }
            catch (Exception ex)
            {
                try
                {
                    EventLog.WriteEntry("News Feed Service", ex.ToString(), EventLogEntryType.Error);
                    // The console echo runs only if the second event log write succeeds, because
                    // both sit in the same try.
                    Console.WriteLine(ex.ToString());
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
