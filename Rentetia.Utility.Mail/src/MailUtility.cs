/*
 * Sends queued email rows over SMTP and writes each row's outcome back through the shared data
 * access object. ProcessMailQueue fetches a batch of unprocessed emails, builds a MailMessage from
 * semicolon-separated To, CC and BCC lists, and sends it with SMTP host, credentials, port and SSL
 * flag read from configuration. Each row then ends as Sent, Fail, FailedCanRetry or RetryFailed. A
 * SqlException reaching the outer handler becomes an ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;
using System.Text;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;

namespace Rentetia.Utility.Mail
{
	public static class MailUtility
	{
		/// <summary>
		/// One instance, created once, serves both the email queue queries and the configuration
		/// lookups.
		/// </summary>
		private static readonly IUtilityDao _utility = new UtilityDao();

		public static void ProcessMailQueue()
		{
			try
			{
				// At most 100 rows are handled per call.
				List<system_Email> emails = _utility.GetUnprocessedEmails(100);

				MailMessage message = null;
				string[] addresses = null;
				bool hasAddress = false;

				foreach (system_Email email in emails)
				{
					message = new MailMessage();
					hasAddress = false;

					#region To, CC & BCC Addresses
					if (email.To != null && email.To != string.Empty)
					{
						hasAddress = true;
						addresses = email.To.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string address in addresses)
						{
							// A malformed address throws here, outside the send's try block, so
							// the exception leaves the method and the rest of the batch is not
							// processed.
							message.To.Add(new MailAddress(address));
						}
					}
					if (email.CC != null && email.CC != string.Empty)
					{
						hasAddress = true;
						addresses = email.CC.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string address in addresses)
						{
							message.CC.Add(new MailAddress(address));
						}
					}
					if (email.BCC != null && email.BCC != string.Empty)
					{
						hasAddress = true;
						addresses = email.BCC.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string address in addresses)
						{
							message.Bcc.Add(new MailAddress(address));
						}
					}
					#endregion

					// Any one non-empty list is enough to attempt the send.
					if (hasAddress)
					{
						message.From = new MailAddress(email.From);
						message.Sender = new MailAddress(email.From);
						message.IsBodyHtml = email.IsHtml;

						message.Subject = email.Subject;
						message.Body = email.Body;
						message.SubjectEncoding = Encoding.UTF8;

						try
						{
							using (SmtpClient client = new SmtpClient())
							{
								// Settings are read again for every message rather than once per
								// batch.
								client.Host = _utility.GetConfig(Constants.APPLICATION, "SmtpServer");
								client.Credentials = new NetworkCredential(_utility.GetConfig(Constants.APPLICATION, "SmtpUser"), _utility.GetConfig(Constants.APPLICATION, "SmtpPassword"));

								int port;
								// A missing or non-numeric setting keeps the default of 25.
								if (!int.TryParse(_utility.GetConfig(Constants.APPLICATION, "SmtpPort"), out port))
									port = 25;
								client.Port = port;

								bool useSSL = false;
								// An unparsable or missing value leaves useSSL false.
								bool.TryParse(_utility.GetConfig(Constants.APPLICATION, "SmtpUseSSL"), out useSSL);
								client.EnableSsl = useSSL;

								client.Send(message);
							}
							_utility.UpdateEmailStatus(email.ID, EmailStatus.Sent, string.Empty);
						}
						catch (SmtpException smtpException)
						{
							// This starting value is always replaced by the switch below.
							EmailStatus status = EmailStatus.Sent;

							switch (smtpException.StatusCode)
							{
								case SmtpStatusCode.InsufficientStorage:
									// A first storage failure is recorded as FailedCanRetry; if the
									// message was already FailedCanRetry, it moves to RetryFailed.
									status = (email.system_EmailStatus.ID != EmailStatus.FailedCanRetry.ToString()) ? EmailStatus.FailedCanRetry : EmailStatus.RetryFailed;
									break;
								default:
									status = EmailStatus.Fail;
									break;
							}

							_utility.UpdateEmailStatus(email.ID, status, smtpException.ToString());
						}
						catch (Exception exception)
						{
							// Non-SMTP errors, such as a bad From address, are recorded as Fail
							// with the exception text.
							_utility.UpdateEmailStatus(email.ID, EmailStatus.Fail, exception.ToString());
						}
					}
					else
					{
						_utility.UpdateEmailStatus(email.ID, EmailStatus.Fail, "There were no To, CC or BCC addresses.");
					}
					// The message is disposed after every row, whether it was sent or not.
					message.Dispose();
				}
			}
			catch (SqlException)
			{
				throw new ApplicationException("Database connection failed. Check your database settings.");
			}
		}
	}
}
