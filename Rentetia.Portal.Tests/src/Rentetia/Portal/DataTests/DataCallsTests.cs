/*
 * Calls WidgetUIDao and UtilityDao straight against the database, with no service in between. The
 * widget test builds a page and a widget, places an instance of the widget on the page, moves it,
 * and then removes the instance, the page and the widget, checking each read. The log test writes
 * one entry under a newly generated category and reads its message back by category and severity.
 */
using System;
using System.Web.Security;
using NUnit.Framework;
using Rentetia.Portal.Core;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Tests.Rentetia.Portal.DataTests
{
	/// <summary>
	/// Data calls that no service makes.
	/// </summary>
	[TestFixture]
	public class DataCallsTests
	{
		[Test]
		public void WidgetUIDaoKeepsPagesAndTheirWidgetInstances()
		{
			var dao = new WidgetUIDao();
			var userId = (Guid)Membership.GetUser("jane").ProviderUserKey;
			// The GUID in the title makes the page unique, so SelectPage by title finds only this
			// run's page.
			var title = "ui page " + Guid.NewGuid();
			var pageId = dao.CreatePage(new ui_Page { Title = title, UserId = userId, VersionNo = 1, LayoutType = 2, UserCreated = "jane" });
			var widgetId = dao.CreateWidget("ui widget", "http://w.example", "d", 1, "jane", false, "b", "s", "i", 1, "jane");

			var page = dao.SelectPage(title, userId);
			Assert.AreEqual(pageId, page.ID);
			Assert.AreEqual(2, page.LayoutType);

			var instanceId = dao.CreateWidgetInstance(widgetId, pageId, 2, 3, true, "Mine", "s", 1, "jane");
			dao.UpdateWidgetInstance(instanceId, widgetId, pageId, 1, 1, false, "Moved", "s", 2, "jane");
			var instance = dao.SelectWidgetInstance(widgetId, pageId);
			Assert.AreEqual("Moved", instance.Title);
			Assert.AreEqual(1, instance.ColumnNo);

			dao.DeleteWidgetInstance(instanceId);
			Assert.IsNull(dao.SelectWidgetInstance(widgetId, pageId));
			dao.DeletePage(pageId);
			dao.DeleteWidget(widgetId);
			Assert.IsNull(dao.SelectPage(title, userId));
		}

		[Test]
		public void LogStoresTheMessageUnderANewCategory()
		{
			var category = "Category " + Guid.NewGuid();

			new UtilityDao().Log("3f2b8c1e-6d4a-4e7b-9a15-2c8d7e6f5a40", LogSeverity.ERROR, category, "trace", "Something failed");

			Assert.AreEqual("Something failed", TestData.Sql("SELECT Message FROM system_Log WHERE CategoryID = @p0 AND SeverityID = 3", category));
		}
	}
}
