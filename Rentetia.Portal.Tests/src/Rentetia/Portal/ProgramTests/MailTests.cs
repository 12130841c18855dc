/*
 * Checks mail queue delivery. Each test queues rows through UtilityDao.SendEmail, runs
 * MailUtility.ProcessMailQueue once, and reads the outcome back. Delivery is checked in the "new"
 * folder of the mail directory that the SMTP server fills. Each queue row's status, attempt count
 * and error text are read with TestData.Sql. Subjects carry a fresh GUID, so both the row and the
 * received message can be found by subject alone.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Rentetia.Portal.Data;
using Rentetia.Utility.Mail;

namespace Rentetia.Portal.Tests.Rentetia.Portal.ProgramTests
{
	/// <summary>
	/// The mail program's work: the queue goes to the SMTP server started by scripts/start-smtp.sh,
	/// which keeps what it receives in the MailDir folder.
	/// </summary>
	[TestFixture]
	public class MailTests
	{
		private const string Application = "3f2b8c1e-6d4a-4e7b-9a15-2c8d7e6f5a40";

		private static int Queue(string to, string cc, string subject)
		{
			new UtilityDao().SendEmail(Application, false, "noreply@rentetia.example", to, cc, string.Empty, subject, "Hello");
			// Looking the id up by subject works only because every caller makes the subject
			// unique with a GUID.
			return (int)TestData.Sql("SELECT ID FROM system_Email WHERE Subject = @p0", subject);
		}

		/// <summary>
		/// Returns the status, attempt count and error message as three separate scalar queries, in
		/// the order the tests compare them.
		/// </summary>
		private static object[] Row(int id)
		{
			return new[] { TestData.Sql("SELECT StatusID FROM system_Email WHERE ID = @p0", id),
				TestData.Sql("SELECT AttemptNo FROM system_Email WHERE ID = @p0", id),
				TestData.Sql("SELECT ErrorMessage FROM system_Email WHERE ID = @p0", id) };
		}

		[Test]
		public void QueuedEmailReachesTheSmtpServer()
		{
			var subject = "Queued " + Guid.NewGuid();
			var id = Queue("ann@rentetia.example;ben@rentetia.example", "cat@rentetia.example", subject);

			MailUtility.ProcessMailQueue();

			var received = Directory.GetFiles(Path.Combine(ConfigurationManager.AppSettings["MailDir"], "new"))
				.Select(File.ReadAllText).Single(m => m.Contains("Subject: " + subject));
			// The semicolon-separated To entries and the CC address all become recipients of one
			// delivered message.
			StringAssert.Contains("X-RcptTo: ann@rentetia.example, ben@rentetia.example, cat@rentetia.example", received);
			Assert.AreEqual(new object[] { "Sent", 1, "" }, Row(id));
		}

		[Test]
		public void EmailWithoutAnyAddressFailsAndTheNextIsSent()
		{
			var id = Queue(string.Empty, string.Empty, "Nobody " + Guid.NewGuid());
			var next = Queue("ann@rentetia.example", null, "Next " + Guid.NewGuid());
			// The trailing semicolon leaves an empty last entry, and the message must still be
			// sent. The failed first row must not stop the rest of the queue either.
			var trailing = Queue("ben@rentetia.example;", null, "Trailing " + Guid.NewGuid());

			MailUtility.ProcessMailQueue();

			Assert.AreEqual(new object[] { "Fail", 1, "There were no To, CC or BCC addresses." }, Row(id));
			Assert.AreEqual(new object[] { "Sent", 1, "" }, Row(next));
			Assert.AreEqual(new object[] { "Sent", 1, "" }, Row(trailing));
		}
	}
}
