/*
 * Requests MVC pages of the running application through WebClientHelper and checks their text or
 * redirect target. The tests cover open pages, stored configuration values, signing in to MySite
 * with a wrong and then the right password and signing out, and reaching Administration only after
 * the member holds the administrator role.
 */
using System;
using System.Web.Security;
using NUnit.Framework;

namespace Rentetia.Portal.Tests.Rentetia.Portal.WebTests
{
	/// <summary>
	/// The MVC pages of the running web application, as a browser sees them.
	/// </summary>
	[TestFixture]
	public class PageTests
	{
		private const string AdministratorRoleId = "0e5c4b3a-2d1f-4a6b-8c7d-9e0f1a2b3c4d";

		[Test]
		public void OpenPagesShowTheirViews()
		{
			var web = new WebClientHelper();
			StringAssert.Contains("<h1>Test</h1>", web.Text("/Test/Index"));
			StringAssert.Contains("<h1>Finance</h1>", web.Text("/Finance/Index"));
			StringAssert.Contains("<h1>Rentetia Portal - News Page</h1>", web.Text("/News/Wall"));
		}

		[Test]
		public void GetConfigValueReturnsTheStoredValue()
		{
			Assert.AreEqual("Rentetia Portal", new WebClientHelper().Text("/Utility/GetConfigValue?name=ApplicationName"));
			// An unset setting is expected to come back as empty text, not an error page.
			Assert.AreEqual("", new WebClientHelper().Text("/Utility/GetConfigValue?name=SmtpServer"));
		}

		[Test]
		public void MembersSignInToMySiteAndOut()
		{
			var name = "member" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Membership.CreateUser(name, "member-secret", name + "@rentetia.example");
			var web = new WebClientHelper();
			StringAssert.Contains("/Account/LogOn?ReturnUrl=", web.Redirect("/Account/MySite"));

			// A wrong password leaves the client signed out, so MySite still redirects. The form
			// is posted once more to read the error message from the page.
			web.LogOn(name, "wrong-secret");
			StringAssert.Contains("The user name or password provided is incorrect.",
				web.Text("/Account/LogOn", "POST", "application/x-www-form-urlencoded", "userName=" + name + "&password=wrong-secret"));
			StringAssert.Contains("/Account/LogOn", web.Redirect("/Account/MySite"));

			web.LogOn(name, "member-secret");
			StringAssert.Contains("Signed in as " + name + ".", web.Text("/Account/MySite"));

			// LogOff redirects to LogOn and ends the session, so MySite redirects again
			// afterwards.
			StringAssert.Contains("/Account/LogOn", web.Redirect("/Account/LogOff"));
			StringAssert.Contains("/Account/LogOn", web.Redirect("/Account/MySite"));
		}

		[Test]
		public void AdministrationIsForAdministratorsOnly()
		{
			var name = "admin" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var user = Membership.CreateUser(name, "admin-secret", name + "@rentetia.example");
			var web = new WebClientHelper();
			web.LogOn(name, "admin-secret");
			// Signed in but without the administrator role, the member is sent to LogOn with a
			// return URL.
			StringAssert.Contains("/Account/LogOn?ReturnUrl=", web.Redirect("/Administration/Index"));

			Assert.IsTrue((bool)web.Call("/Administration.svc/AddUserToRole?userId=" + user.ProviderUserKey + "&roleId=" + AdministratorRoleId)["IsSuccess"]);
			Assert.IsTrue(Roles.IsUserInRole(name, "administrator"));
			StringAssert.Contains("<h1>Rentetia Portal - Administration</h1>", web.Text("/Administration/Index"));
		}
	}
}
