/*
 * Declares shared services scoped by application id: queued email, email templates, logging and
 * configuration lookup.
 */
namespace Rentetia.Portal.Core.DataInterfaces
{
    using System.Collections.Generic;
    using Rentetia.Portal.Core;

    public interface IUtilityDao
    {
        void SendEmail(string applicationId, bool isHtml, string from, string to, string cc, string bcc, string subject, string body);

        List<system_Email> GetUnprocessedEmails(int rowCount);

        /// <summary>
        /// Records an EmailStatus value and a message against the email identified by emailID.
        /// </summary>
        void UpdateEmailStatus(int emailID, EmailStatus status, string message);

        string GetFromEmailTemplate(string templateId);

        void Log(string applicationID, LogSeverity severity, string category, string stackTrace, string message);

        string GetConfig(string applicationId, string name);

        /// <summary>
        /// Group counterpart of GetConfig, returning entries rather than one value.
        /// </summary>
        List<system_Configuration> GetConfigBySection(string applicationId, string group);
    }
}
