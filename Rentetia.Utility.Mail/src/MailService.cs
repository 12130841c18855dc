using System;
using System.Configuration;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace Rentetia.Utility.Mail
{
	/// <summary>
	/// Sends the e-mail queue on a timer until stopped; the interval in milliseconds is the
	/// TimerInterval setting.
	/// </summary>
	public class MailService : ServiceBase
	{
		private Timer _timer;
		private int _busy;

		public MailService()
		{
			this.ServiceName = "Rentetia Mail Service";
		}

		public void Start()
		{
			int interval = Convert.ToInt32(ConfigurationManager.AppSettings["TimerInterval"]);
			_timer = new Timer(Tick, null, 0, interval);
		}

		private void Tick(object state)
		{
			// A pass still sending when the next tick comes is left to finish.
			if (Interlocked.Exchange(ref _busy, 1) == 1)
				return;
			try
			{
				MailUtility.ProcessMailQueue();
			}
			catch (Exception ex)
			{
				Log.LogEvent(EventLogEntryType.Error, ex.ToString());
			}
			finally
			{
				_busy = 0;
			}
		}

		protected override void OnStart(string[] args)
		{
			Start();
		}

		protected override void OnStop()
		{
			if (_timer != null)
				_timer.Dispose();
		}
	}
}
