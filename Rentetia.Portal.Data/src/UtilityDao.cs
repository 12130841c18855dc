#region Class Summary
// Class: UtilityDao.cs
// Description: Provides functionality related to utility 
//              features of the system.
#endregion
#region Using Declaraction
using System;
using System.Collections.Generic;
using System.Linq;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
#endregion
namespace Rentetia.Portal.Data
{
	public class UtilityDao : BaseDao, IUtilityDao
	{
		/// <summary>
		/// Shared instance built with the parameterless constructor, so it uses the configured
		/// PORTAL_Entities connection.
		/// </summary>
		private static IUtilityDao _instance = null;

		public UtilityDao() { }
		public UtilityDao(string connectionString) : base(connectionString) { }
		public static IUtilityDao Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UtilityDao();
				}
				return _instance;
			}
		}
		#region "Mail"
		/// <summary>
		/// Queue an email to be sent.
		/// </summary>
		/// <param name="applicationId"></param>
		/// <param name="isHtml"></param>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="cc"></param>
		/// <param name="bcc"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		public void SendEmail(string applicationId, bool isHtml, string from, string to, string cc, string bcc, string subject, string body)
		{
			// Each public method starts from a fresh context, so reads see the database rather
			// than entities cached by earlier calls.
			RenewContext();

			// New e-mails enter the queue as Pending; if no status row has that ID the
			// relationship is left null.
			system_Email email = new system_Email
			{
				ApplicationID = applicationId,
				From = from,
				To = to,
				CC = cc,
				BCC = bcc,
				Subject = subject,
				Body = body,
				IsHtml = isHtml,
				DateCreated = DateTime.Now,
				DateUpdated = DateTime.Now,
				system_EmailStatus = Context.system_EmailStatus.FirstOrDefault(s => s.ID == "Pending") //Set to email status pending
			};
			Context.AddTosystem_Email(email);
			Context.SaveChanges();
		}
		/// <summary>
		/// Get the email body content from the database from the specified ID.
		/// </summary>
		/// <param name="templateId"></param>
		/// <returns></returns>
		public string GetFromEmailTemplate(string templateId)
		{
			string content = string.Empty;
			RenewContext();

			system_EmailTemplate template = Context.system_EmailTemplate.FirstOrDefault(t => t.ID == templateId);
			if (template != null)
			{
				content = template.Body;
			}
			return content;
		}
		/// <summary>
		/// Gets a list of emails that need to be processed for the send email process.
		/// </summary>
		/// <param name="rowCount"></param>
		/// <returns></returns>
		public List<system_Email> GetUnprocessedEmails(int rowCount)
		{
			RenewContext();
			// Both Pending and FailedCanRetry rows are picked up. With no ordering, the database
			// decides which rows Take keeps; rowCount 0 gives an empty list.
			IQueryable<system_Email> emails = Context.system_Email.Where(e => e.system_EmailStatus == Context.system_EmailStatus.FirstOrDefault(s => s.ID == "Pending") || e.system_EmailStatus == Context.system_EmailStatus.FirstOrDefault(s => s.ID == "FailedCanRetry"));
			return emails.Take(rowCount).ToList();
		}
		/// <summary>
		/// Update the email status of the email in the database by passing in the email ID.
		/// </summary>
		/// <param name="emailID"></param>
		/// <param name="status"></param>
		/// <param name="message">This message will be capped at 3000 characters.</param>
		public void UpdateEmailStatus(int emailID, EmailStatus status, string message)
		{
			RenewContext();
			// message must not be null. A 3500-character message keeps its first 3000 characters.
			if (message.Length > 3000) message = message.Substring(0, 3000);
			// emailID must exist; a missing row leaves email null and the next line throws.
			var email = Context.system_Email.FirstOrDefault(e => e.ID == emailID);
			email.system_EmailStatus = GetEmailStatus(status);
			email.ErrorMessage = message;
			// Every status update counts as one send attempt, whatever the outcome.
			email.AttemptNo += 1;
			Context.SaveChanges();
		}
		private system_EmailStatus GetEmailStatus(EmailStatus status)
		{
			// The enum member name is the status row ID. It goes into a local first because LINQ
			// to Entities cannot translate ToString.
			string sStatus = status.ToString();
			return Context.system_EmailStatus.FirstOrDefault(s => s.ID == sStatus);
		}
		#endregion
		#region Logging
		/// <summary>
		/// Log a log message to the database. This will automatically attempt to find
		/// the log category in the database, if the category is not found it will then
		/// be used to create a new entry.
		/// </summary>
		/// <param name="applicationID"></param>
		/// <param name="severity"></param>
		/// <param name="category"></param>
		/// <param name="stackTrace"></param>
		/// <param name="message"></param>
		/// <remarks>A final check is done in the code to determine if the
		/// severity is high enough to be logged</remarks>
		public void Log(string applicationID, LogSeverity severity, string category, string stackTrace, string message)
		{
			//Only log it if the severity level is high enough.
			if ((int)severity >= Constants.LOG_THROTTLE)
			{
				//Try resolving the category record.
				RenewContext();

				system_LogCategory logCategory = Context.system_LogCategory.FirstOrDefault(c => c.ID == category);
				//Record does not exist we need to create the object.
				if (logCategory == null)
				{
					logCategory = new system_LogCategory()
					{
						ID = category,
						Name = category
					};
					Context.AddTosystem_LogCategory(logCategory);
					Context.SaveChanges();
				}
				
				// Cast outside the query so the lookup compares a plain int with the severity ID.
				int iSeverity = (int)severity;

				//Save the data to the database.
				system_Log log = new system_Log()
				{
					DateCreated = DateTime.Now,
					Message = message,
					StackTrace = stackTrace,
					ApplicationID = applicationID,
					system_LogCategory = logCategory,
					system_LogSeverity = Context.system_LogSeverity.FirstOrDefault(s => s.ID == iSeverity)
				};
				Context.SaveChanges();
			}
		}
		#endregion
		#region Config
		/// <summary>
		/// Get the config value from the database.
		/// </summary>
		/// <param name="applicationId"></param>
		/// <param name="name"></param>
		/// <returns>A string containing the config value. If it is not found then an empty string is returned.</returns>
		public string GetConfig(string applicationId, string name)
		{
			RenewContext();
			string retVal = string.Empty;
			// Lookup is per application and name; a missing row yields an empty string.
			system_Configuration config = Context.system_Configuration.FirstOrDefault(c => c.ApplicationID == applicationId && c.Name == name);
			if (config != null) retVal = config.Value;
			return retVal;
		}
		/// <summary>
		/// Return a list of configuration values by their group name.
		/// </summary>
		/// <param name="applicationId"></param>
		/// <param name="group"></param>
		/// <returns></returns>
		public List<system_Configuration> GetConfigBySection(string applicationId, string group)
		{
			RenewContext();
			IQueryable<system_Configuration> configs = Context.system_Configuration.Where(c => c.ApplicationID == applicationId && c.Group == group);
			return configs.ToList();
		}
		#endregion
	}
}
