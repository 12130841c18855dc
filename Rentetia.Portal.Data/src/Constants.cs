/*
 * Lazily reads and caches the application ID from app settings and the log throttle from the
 * per-application config store.
 */
using System;
using System.Configuration;

namespace Rentetia.Portal.Data {
	public class Constants {
		#region Public Properties

		public static string _APPLICATION = null;
		public static string APPLICATION {
			get {
				if (_APPLICATION == null) {
					_APPLICATION = ConfigurationManager.AppSettings["ApplicationID"];
				}
				return _APPLICATION;
			}
		}

		public static int _LOG_THROTTLE = 0;
		public static int LOG_THROTTLE {
			get {
				// Zero is the not-loaded marker, so a stored throttle of 0 is looked up again on
				// every read.
				if (_LOG_THROTTLE == 0) {
					_LOG_THROTTLE = Convert.ToInt32(UtilityDao.Instance.GetConfig(Constants.APPLICATION, "LogThrottle"));
				}
				return _LOG_THROTTLE;
			}
		}
		#endregion Public Properties
	}
}
