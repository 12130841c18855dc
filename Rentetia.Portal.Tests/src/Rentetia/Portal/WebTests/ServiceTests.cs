/*
 * Calls the JSON services of the running application over HTTP through WebClientHelper. Each reply
 * is an envelope with IsSuccess, Payload and error fields. Payload asserts success, reporting the
 * path and the whole reply if it fails, and returns only the payload. The data the checks rely on
 * is inserted with TestData.Sql or created through Membership, and Unique gives names a random
 * suffix so repeated runs do not collide. The tests cover administration, error replies, finance,
 * lookups, membership, news, and widget pages.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Security;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace Rentetia.Portal.Tests.Rentetia.Portal.WebTests
{
	/// <summary>
	/// The JSON services of the running web application, called over HTTP with data put in here.
	/// </summary>
	[TestFixture]
	public class ServiceTests
	{
		private readonly WebClientHelper _web = new WebClientHelper();

		private static string Unique(string prefix)
		{
			return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		private JToken Payload(string path, object body = null)
		{
			var response = _web.Call(path, body);
			Assert.IsTrue((bool)response["IsSuccess"], path + ": " + response);
			return response["Payload"];
		}

		[Test]
		public void AdministrationManagesRolesAndMembers()
		{
			var roleName = Unique("role");
			// An empty roleId creates the role. Its id is then found by listing the roles and
			// matching the unique name.
			Payload("/Administration.svc/SaveRole?roleId=&roleName=" + roleName + "&description=Test");
			var roleId = (string)Payload("/Administration.svc/GetRoles").Single(r => (string)r["RoleName"] == roleName)["RoleId"];
			// Saving with the existing id renames the role and changes its description rather than
			// adding a role, as the Description check shows.
			Payload("/Administration.svc/SaveRole?roleId=" + roleId + "&roleName=" + roleName + "x&description=Renamed");
			// The empty id, like none, makes a new role each time.
			Payload("/Administration.svc/SaveRole?roleId=" + Guid.Empty + "&roleName=" + roleName + "a&description=Test");
			Payload("/Administration.svc/SaveRole?roleId=" + Guid.Empty + "&roleName=" + roleName + "b&description=Test");
			Assert.AreEqual("Renamed", (string)Payload("/Administration.svc/GetRoles").Single(r => (string)r["RoleId"] == roleId)["Description"]);

			var userName = Unique("member");
			var userId = Membership.CreateUser(userName, "member-secret", userName + "@rentetia.example").ProviderUserKey.ToString();
			// GetUsers matches on part of the name, and the unique name lets Single pick exactly
			// this member.
			Assert.AreEqual(userId, (string)Payload("/Administration.svc/GetUsers?partialUserName=" + userName).Single()["UserId"]);

			Payload("/Administration.svc/AddUserToRole?userId=" + userId + "&roleId=" + roleId);
			// GetUsersWithRoles nests each member's roles under Roles. After one AddUserToRole,
			// that list holds only this role.
			var roles = Payload("/Administration.svc/GetUsersWithRoles?partialUserName=" + userName).Single()["Roles"];
			Assert.AreEqual(roleId, (string)roles.Single()["RoleId"]);

			Payload("/Administration.svc/DeleteUserFromRole?userId=" + userId + "&roleId=" + roleId);
			Assert.IsEmpty(Payload("/Administration.svc/GetUsersWithRoles?partialUserName=" + userName).Single()["Roles"].ToList());

			// The member is put back in the role before DeleteUser, so the deletion covers a
			// member who still holds a role. The role is deleted only after that.
			Payload("/Administration.svc/AddUserToRole?userId=" + userId + "&roleId=" + roleId);
			Payload("/Administration.svc/DeleteUser?userId=" + userId);
			Assert.IsEmpty(Payload("/Administration.svc/GetUsers?partialUserName=" + userName).ToList());
			Payload("/Administration.svc/DeleteRole?roleId=" + roleId);
			Assert.IsFalse(Payload("/Administration.svc/GetRoles").Any(r => (string)r["RoleId"] == roleId));
		}

		[Test]
		public void MalformedIdGetsTheFriendlyError()
		{
			// "not-a-guid" cannot be read as an id. The reply has IsSuccess false, a friendly
			// message and an empty ErrorMessage.
			var response = _web.Call("/Administration.svc/DeleteRole?roleId=not-a-guid");
			Assert.IsFalse((bool)response["IsSuccess"]);
			StringAssert.StartsWith("There has been an error in the application.", (string)response["FriendlyErrorMessage"]);
			Assert.AreEqual("", (string)response["ErrorMessage"]);
		}

		[Test]
		public void UnreadableRequestGetsBadRequestAndTheServiceGoesOn()
		{
			// "bogus" names no HeadlinesType value, so binding fails, and the reply is a 400 that
			// echoes the bad value. The call after it shows the service still answers.
			using (var response = _web.Send("/News.svc/GetNewsHeadlines?sourceId=1&type=bogus&sortBy=weight"))
			using (var reader = new StreamReader(response.GetResponseStream()))
			{
				Assert.AreEqual(HttpStatusCode.BadRequest, response.StatusCode);
				StringAssert.Contains("bogus", reader.ReadToEnd());
			}
			Assert.IsNotEmpty(Payload("/News.svc/GetNewsSources").ToList());
		}

		[Test]
		public void FinanceListsAccountsAndTransactions()
		{
			var account = Guid.NewGuid();
			var category = Guid.NewGuid();
			// Creates one new account and one category with two transactions a month apart. The
			// listing puts the later transaction first and gives its category name under Name.
			TestData.Sql("INSERT INTO FinanceAccount VALUES (@p0, 'Everyday', NULL); INSERT INTO FinanceCategory VALUES (@p1, 'Food');" +
				"INSERT INTO FinanceTransaction (ID, AccountID, CategoryID, Date, Amount, Description, Reconciled, Suspect, DateCreated) VALUES " +
				"(gen_random_uuid(), @p0, @p1, '2026-11-02', 12.5, 'Lunch', false, false, '2026-11-02 12:00')," +
				"(gen_random_uuid(), @p0, @p1, '2026-10-02', 7, 'Tea', false, false, '2026-10-02 12:00')", account, category);

			Assert.IsTrue(Payload("/Finance.svc/GetAccounts").Any(a => (string)a["ID"] == account.ToString()));
			var all = Payload("/Finance.svc/GetTransactions?accountId=" + account);
			CollectionAssert.AreEqual(new[] { "Lunch", "Tea" }, all.Select(t => (string)t["Description"]).ToArray());
			Assert.AreEqual("Food", (string)all[0]["Name"]);
			// The range covers only the later transaction's month, so a single row with Amount
			// 12.5 comes back.
			var november = Payload("/Finance.svc/GetTransactionsByDate?accountId=" + account + "&startDate=2026-11-01&endDate=2026-11-30");
			Assert.AreEqual(12.5m, (decimal)november.Single()["Amount"]);
		}

		[Test]
		public void LookupListsCountriesStatesAndMembers()
		{
			Assert.AreEqual("Australia", (string)Payload("/Lookup.svc/GetCountries").First(c => (string)c["ID"] == "AU")["Name"]);
			CollectionAssert.AreEqual(new[] { "Australian Capital Territory", "New South Wales", "Victoria" },
				Payload("/Lookup.svc/GetStates?countryId=AU").Select(s => (string)s["Name"]).ToArray());
			// Name joins the first and last name of the personal details that TestData stored for
			// the seeded member.
			Assert.IsTrue(Payload("/Lookup.svc/GetUsers").Any(u => (string)u["Name"] == "Jane Doe"));
		}

		[Test]
		public void MembershipRegistersAndKeepsMemberDetails()
		{
			var name = Unique("reg");
			// The anonymous object mirrors the User body: basic info, personal info and mail
			// settings. It is sent as { user } because the operation expects a wrapped request.
			var user = new
			{
				basicInfo = new { Username = name, Password = "reg-secret", Email = name + "@rentetia.example", Firstname = "Reg", Lastname = "Ister" },
				personalInfo = new { Nickname = "rego", DateOfBirth = "1980-02-03", Sex = "M", Postcode = "3000", State = "VIC", Country = "AU" },
				mailSettings = new { AcceptAdvertisingEmail = true, AcceptCommunityEmail = false }
			};
			Payload("/Membership.svc/RegisterUser", new { user });
			// The duplicate registration is not checked for IsSuccess. Its first payload entry
			// carries the duplicate-name message.
			var duplicate = _web.Call("/Membership.svc/RegisterUser", new { user });
			Assert.AreEqual("Duplicate user name was provided.", (string)duplicate["Payload"][0]["Message"]);

			var id = Membership.GetUser(name).ProviderUserKey.ToString();
			// Details are the signed-in member's own.
			Assert.IsFalse((bool)_web.Call("/Membership.svc/GetUserDetails?userGuidAsString=" + id)["IsSuccess"]);
			// The test approves the member directly in the table before signing in with the
			// registered password.
			TestData.Sql("UPDATE aspnet_Membership SET IsApproved = true WHERE UserId = @p0", new Guid(id));
			_web.LogOn(name, "reg-secret");
			var details = Payload("/Membership.svc/GetUserDetails?userGuidAsString=" + id);
			Assert.AreEqual(name, (string)details["MembershipInfo"]["Username"]);
			Assert.AreEqual("Ister", (string)details["PersonalInfo"]["Lastname"]);
			Assert.AreEqual("3000", (string)details["PersonalInfo"]["Postcode"]);
			Assert.IsTrue((bool)details["MailPref"]["Advertising"]);
			// Registration also queues a welcome email to the new member's address that names the
			// user name.
			StringAssert.Contains("Your user name is " + name, (string)TestData.Sql("SELECT Body FROM system_Email WHERE \"to\" = @p0", name + "@rentetia.example"));

			// DateCreated is set back in time so the read after SaveUserDetails shows whether it
			// was left alone. It comes back formatted as day, short month, year.
			TestData.Sql("UPDATE aspnet_UserPersonalInfo SET DateCreated = '2020-01-02' WHERE UserId = @p0", new Guid(id));
			Payload("/Membership.svc/SaveUserDetails", new
			{
				user = new { basicInfo = new { Id = id, Firstname = "Reg", Lastname = "Changed" }, personalInfo = user.personalInfo, mailSettings = user.mailSettings }
			});
			details = Payload("/Membership.svc/GetUserDetails?userGuidAsString=" + id);
			Assert.AreEqual("Changed", (string)details["PersonalInfo"]["Lastname"]);
			StringAssert.StartsWith("02 Jan 2020", (string)details["PersonalInfo"]["DateCreated"]);
			var jane = Membership.GetUser("jane").ProviderUserKey.ToString();
			// While signed in as the new member, saving details for the seeded member is refused.
			Assert.IsFalse((bool)_web.Call("/Membership.svc/SaveUserDetails", new
			{
				user = new { basicInfo = new { Id = jane, Firstname = "Not", Lastname = "Jane" }, personalInfo = user.personalInfo, mailSettings = user.mailSettings }
			})["IsSuccess"]);

			Assert.AreEqual("Your password has been sent to your email address!", (string)Payload("/Membership.svc/SendPasswordViaEmail?emailAddress=" + name + "@rentetia.example"));
			StringAssert.Contains("Your password is: reg-secret", (string)TestData.Sql("SELECT Body FROM system_Email WHERE \"to\" = @p0 AND Subject LIKE '%Password Retrieval'", name + "@rentetia.example"));

			// The layout is a URL. The saved avatar is the bytes of the named picture from the web
			// application's images folder, compared at the end with that file on disk.
			Payload("/Membership.svc/SaveAvatarFromLayout?userGuid=" + id + "&layout=http://portal.example/images/PersonMale.png");
			// Only a picture of the images folder.
			Assert.IsFalse((bool)_web.Call("/Membership.svc/SaveAvatarFromLayout?userGuid=" + id + "&layout=http://portal.example/images/../Web.config")["IsSuccess"]);
			Assert.AreEqual(System.IO.File.ReadAllBytes("../../../Rentetia.Portal.Web/images/PersonMale.png"),
				TestData.Sql("SELECT Avatar FROM aspnet_UserPersonalInfo WHERE UserId = @p0", new Guid(id)));
		}

		[Test]
		public void NewsListsSourcesSectionsAndHeadlines()
		{
			// Inserts four stories into source 10: two just after midnight UTC today with weights
			// 9 and 1, one twelve hours before today, and one about six days back. Every story is
			// then linked to section 10.
			TestData.Sql("INSERT INTO NewsSource VALUES (10, 'Headlines source') ON CONFLICT DO NOTHING;" +
				"INSERT INTO NewsSection VALUES (10, 'Local', 10) ON CONFLICT DO NOTHING; DELETE FROM NewsFeed WHERE SourceId = 10;" +
				"INSERT INTO NewsFeed (SourceId, Guid, Caption, FullText, Uri, Weighting, DateCreated, DateUpdated) VALUES " +
				"(10, 'h1', 'Heavy story', 'about rain', 'http://news.example/h1', 9, @p0, @p0), (10, 'h2', 'Fresh story', 'about sun', 'http://news.example/h2', 1, @p1, @p1)," +
				"(10, 'h3', 'Yesterday story', 'about fog', 'http://news.example/h3', 1, @p2, @p2), (10, 'h4', 'Week story', 'about snow', 'http://news.example/h4', 1, @p3, @p3);" +
				"INSERT INTO NewsFeedSection SELECT Id, 10 FROM NewsFeed WHERE SourceId = 10", DateTime.UtcNow.Date.AddMinutes(2), DateTime.UtcNow.Date.AddMinutes(3),
				DateTime.UtcNow.Date.AddHours(-12), DateTime.UtcNow.Date.AddDays(-6).AddHours(12));

			Assert.AreEqual("Headlines source", (string)Payload("/News.svc/GetNewsSources").Single(s => (int)s["Id"] == 10)["Name"]);
			Assert.IsTrue(Payload("/News.svc/GetNewsSection").Any(s => (string)s["Name"] == "Local"));
			// Today's headlines hold only the two stories from today: heaviest first when sorted
			// by weight, latest first when sorted by dateUpdated.
			CollectionAssert.AreEqual(new[] { "Heavy story", "Fresh story" },
				Payload("/News.svc/GetNewsHeadlines?sourceId=10&type=todaysHeadlines&sortBy=weight").Select(f => (string)f["Caption"]).ToArray());
			CollectionAssert.AreEqual(new[] { "Fresh story", "Heavy story" },
				Payload("/News.svc/GetNewsHeadlines?sourceId=10&type=todaysHeadlines&sortBy=dateUpdated").Select(f => (string)f["Caption"]).ToArray());
			CollectionAssert.AreEqual(new[] { "Yesterday story" },
				Payload("/News.svc/GetNewsHeadlines?sourceId=10&type=topIn24Hours&sortBy=dateUpdated").Select(f => (string)f["Caption"]).ToArray());
			CollectionAssert.AreEqual(new[] { "Fresh story", "Heavy story", "Yesterday story", "Week story" },
				Payload("/News.svc/GetNewsHeadlines?sourceId=10&type=topInWeek&sortBy=dateUpdated").Select(f => (string)f["Caption"]).ToArray());

			// Search dates travel as month/day/year text. The search value "RAIN" matches the full
			// text "about rain" whatever the case. Results come as a list of lists, and each row
			// carries its source name.
			var today = DateTime.UtcNow.ToString("MM/dd/yyyy");
			var found = Payload("/News.svc/SearchNewsHeadlines", new { request = new { startDate = today, endDate = today, sortBy = 0, section = 10, newsSources = new[] { 10 }, searchValue = "RAIN" } });
			Assert.AreEqual("Heavy story", (string)found[0].Single()["Caption"]);
			Assert.AreEqual("Headlines source", (string)found[0][0]["sourceName"]);

			// HitUpdate is one-way and sends no JSON back, so its reply is read as plain text. The
			// next call checks that the service still answers.
			_web.Text("/News.svc/HitUpdate?id=1");
			Assert.IsTrue((bool)_web.Call("/News.svc/GetNewsSources")["IsSuccess"]);
		}

		[Test]
		public void WidgetsAndPagesAreKeptPerMember()
		{
			var name = Unique("widget");
			var widgetId = (string)Payload("/Widget.svc/CreateWidget?name=" + name + "&url=http://w.example&desc=Clock&version=1&author=jane" +
				"&isDefault=true&body=b&defaultState=s&icon=i&orderNo=1&userCreated=jane");
			Assert.IsTrue(Payload("/Widget.svc/LoadWidgets").Any(w => (string)w["ID"] == widgetId));
			// The id goes in the JSON body and the name in the URI, as SelectWidget's POST
			// template requires.
			Assert.AreEqual(name, (string)Payload("/Widget.svc/SelectWidget?name=" + name, widgetId)["Name"]);

			var title = Unique("page");
			var pageId = (string)Payload("/Widget.svc/CreatePage?title=" + title + "&username=jane&layoutType=2")["ID"];
			Assert.AreEqual(pageId, (string)Payload("/Widget.svc/SelectPage?title=" + title + "&username=jane")["ID"]);
			// LayoutType is read straight from the table to show that CreatePage stored 2 and that
			// EditPage's layoutId of 1 replaced it.
			Assert.AreEqual(2, TestData.Sql("SELECT LayoutType FROM ui_Page WHERE ID = @p0", new Guid(pageId)));
			Payload("/Widget.svc/EditPage?pageId=" + pageId + "&title=" + title + "x&username=jane&layoutId=1");
			Assert.AreEqual(1, TestData.Sql("SELECT LayoutType FROM ui_Page WHERE ID = @p0", new Guid(pageId)));
			Assert.AreEqual(title + "x", (string)Payload("/Widget.svc/SelectPages?username=jane").Single(p => (string)p["ID"] == pageId)["Title"]);

			// The instance row is inserted straight into ui_WidgetInstance. SelectWidgets returns
			// it with its widget nested under ui_Widget.
			TestData.Sql("INSERT INTO ui_WidgetInstance VALUES (gen_random_uuid(), @p0, @p1, 1, 1, true, 'Mine', 's', 1, 'jane', NULL, now(), NULL)", new Guid(widgetId), new Guid(pageId));
			var instance = Payload("/Widget.svc/SelectWidgets?pageId=" + pageId).Single();
			Assert.AreEqual("Mine", (string)instance["Title"]);
			Assert.AreEqual(name, (string)instance["ui_Widget"]["Name"]);

			Payload("/Widget.svc/DeletePage?pageId=" + pageId);
			Assert.IsFalse(Payload("/Widget.svc/SelectPages?username=jane").Any(p => (string)p["ID"] == pageId));
		}
	}
}
