using System;
using System.ServiceProcess;

namespace Rentetia.Utility.Mail
{
	internal static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		private static void Main(string[] args)
		{
			// Any command-line argument runs the service in the console instead of under the
			// service control manager; it keeps running until Enter is pressed.
			if (args.Length > 0)
			{
				MailService service = new MailService();
				service.Start();

				Console.ReadLine();
			}
			else
			{
				ServiceBase.Run(new ServiceBase[] { new MailService() });
			}
		}
	}
}
