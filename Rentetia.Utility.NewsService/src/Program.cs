/*
 * Entry point that runs NewsFeedServiceHost either interactively or under the Windows service
 * manager. With "/console" as the first argument, it starts the host, waits for ENTER and then
 * stops it. Otherwise it hands the host to ServiceBase.Run.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Configuration.Install;

namespace Rentetia.Utility.NewsService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // The switch is matched ignoring case and surrounding spaces, so " /CONSOLE " also
                // selects console mode.
                if (args != null && args.Length > 0 && args[0].Trim().ToLower() == "/console")
                {
                    Log.LogEvent(EventLogEntryType.Information, "Starting in console mode.");
                    Console.WriteLine("Starting service...");

                    NewsFeedServiceHost service = new NewsFeedServiceHost();

                    service.StartService(null);

                    Console.WriteLine("Service started. Press ENTER to exit.");
                    // The host keeps running until the user presses ENTER.
                    Console.ReadLine();

                    Console.WriteLine("Stopping service...");
                    service.StopService();
                }
                else
                {
                    Log.LogEvent(EventLogEntryType.Information, "Starting in Windows Service mode.");

                    ServiceBase[] ServicesToRun;

                    ServicesToRun = new ServiceBase[] { new NewsFeedServiceHost() };

                    ServiceBase.Run(ServicesToRun);
                }
            }
            catch (Exception ex)
            {
                // A startup failure in either mode is printed in red, and the console colour is
                // then restored.
                ConsoleColor origColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine(ex.ToString());
                Console.ForegroundColor = origColor;
            }
        }
    }
}
