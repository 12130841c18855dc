/*
 * Exercises a database-backed WidgetDao through create, select, update and delete of widgets,
 * pages and widget instances. Setup builds a fresh DAO before each test. Each test inserts rows
 * built by the Create helpers and removes them in finally blocks, deleting a widget instance
 * before the page and widget it was created from. Page creation needs the membership store to hold
 * a user named "jane", because CreatePage takes its UserId from her provider key.
 */
using System;
using NUnit.Framework;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Tests.Rentetia.Portal.DataTests
{
	[TestFixture]
	public class WidgetUIDaoTests
	{
		private IWidgetDao _dao;

		[SetUp]
		public void Setup()
		{
			_dao = new WidgetDao();
		}

		/// <summary>
		/// Returns a new object with the same fixed field values on every call, including the name
		/// "testWidget".
		/// </summary>
		private ui_Widget CreateWidget()
		{
			ui_Widget testWidget = new ui_Widget();
			testWidget.Name = "testWidget";
			testWidget.Url ="http://www.widgets.example/widgets/testWidget";
			testWidget.Description = "Test Widget";
			testWidget.VersionNo = 1;
			testWidget.UserCreated = "Jane Doe";
			testWidget.IsDefault = false;
			testWidget.Body = "<html></html>";
			testWidget.DefaultState = string.Empty;
			testWidget.Icon = "http://www.portal.example/images/icons/testWidget.jpg";
			testWidget.OrderNo = 1;
			return testWidget;
		}

		[Test]
		public void CanSelectWidget()
		{
			// Starting at Guid.Empty gives id.Value a value in the finally block; if CreateWidget
			// throws, DeleteWidget is called with Guid.Empty.
			Guid? id = Guid.Empty;
			try
			{
				id = _dao.CreateWidget(CreateWidget());

			}
			finally
			{
				//delete widget
				_dao.DeleteWidget(id.Value);
			}
		}

		[Test]
		public void CanCreateWidget()
		{
			Guid? id = Guid.Empty;

			try
			{
				id = _dao.CreateWidget(CreateWidget());
				Assert.IsNotNull(id);

			}

			finally
			{
				//delete widget
				_dao.DeleteWidget(id.Value);
			}
		}

		[Test]
		public void CanUpdateWidget()
		{
			Guid? id = Guid.Empty;
			
			try
			{
				id = _dao.CreateWidget(CreateWidget());
				Assert.IsNotNull(id);

				// Reads the row back by the new id, with null for the second argument, so the
				// update works on the stored version.
				var ret = _dao.SelectWidget(id, null);
				ret.Name = "testWidget2";
				ret.UserUpdated = "Jane";
				_dao.UpdateWidget(ret);

				ret = _dao.SelectWidget(id, null);
				Assert.AreEqual(ret.Name, "testWidget2");
			}
			finally
			{
				//delete widget
				_dao.DeleteWidget(id.Value);
			}


		}

		[Test]
		public void CanDeleteWidget()
		{
			// There is no cleanup block, so the test passes as long as neither call throws.
			Guid id = _dao.CreateWidget(CreateWidget());
			_dao.DeleteWidget(id);
		}

		/// <summary>
		/// ID is a fresh Guid on each call and UserId is the test user jane's, but Title is always "test page", which the
		/// title lookups below rely on.
		/// </summary>
		private ui_Page CreatePage()
		{
			ui_Page page = new ui_Page();
			page.ID = Guid.NewGuid();
			page.VersionNo = 1;
			page.UserId = (Guid)System.Web.Security.Membership.GetUser("jane").ProviderUserKey;
			page.Title = "test page";
			page.UserCreated = "jane doe";
			return page;
		}
		[Test]
		public void CanCreatePage()
		{
			ui_Page page = CreatePage();
			Guid? id = new Guid();
			try
			{
				
				id = _dao.CreatePage(page);
				// The lookup pairs the title with a user name, so the same title under "nobody" is
				// expected to find no page.
				Assert.IsNull(_dao.SelectPage(page.Title, "nobody"));
			}
			finally
			{
				_dao.DeletePage(id.Value);
			}
		}
		[Test]
		public void CanUpdatePage()
		{
			ui_Page page = CreatePage();
			Guid? id = new Guid();
			try
			{
				id = _dao.CreatePage(page);
				// The page is reloaded by title for jane, and the reloaded object is the one
				// passed to UpdatePage.
				page = _dao.SelectPage(page.Title, "jane");
				_dao.UpdatePage(page);
				page = _dao.SelectPage(page.Title, "jane");
			}
			finally
			{
				_dao.DeletePage(id.Value);
			}
		}

		private ui_WidgetInstance CreateWidgetInstance()
		{
			ui_WidgetInstance wi = new ui_WidgetInstance();
			wi.Id = Guid.NewGuid();
			wi.Title = "My widget instance";
			wi.VersionNo = 1;
			wi.ColumnNo = 1;
			wi.OrderNo = 1;
			wi.UserCreated = "jane doe";
			wi.Expanded = false;
			wi.State = "<state></state>";
			return wi;
		}

		/// <summary>
		/// Inserts a widget and returns it as read back, so the caller holds its stored ID and must
		/// delete it.
		/// </summary>
		public ui_Widget CreateWidgetInstance_Widget()
		{
			var widget = CreateWidget();
			var id = _dao.CreateWidget(widget);
			return _dao.SelectWidget(id, null);
		}
		/// <summary>
		/// Returns the page found by its title under jane rather than the object that was built
		/// locally.
		/// </summary>
		public ui_Page CreateWidgetInstance_Page()
		{
			var page = CreatePage();
			var id = _dao.CreatePage(page);
			return _dao.SelectPage(page.Title, "jane");
		}

		[Test]
		public void CanCreateWidgetInstance()
		{
			ui_WidgetInstance wi = CreateWidgetInstance();
			ui_Widget w = CreateWidgetInstance_Widget();
			// The widget and page are created before the try block, so the finally block runs only
			// once both exist.
			ui_Page p = CreateWidgetInstance_Page();
			
			Guid? newWidgetInstanceID = new Guid();

			try
			{
				newWidgetInstanceID =_dao.CreateWidgetInstance(w.ID, p.ID, wi.ColumnNo, wi.OrderNo,
						wi.Expanded, wi.Title, wi.State, wi.VersionNo, wi.UserCreated);
			}
			finally
			{
				// The instance was created with both IDs, so it is removed before the page and the
				// widget.
				_dao.DeleteWidgetInstance(newWidgetInstanceID.Value);
				_dao.DeletePage(p.ID);
				_dao.DeleteWidget(w.ID);
			}
		}
		/// <summary>
		/// The two fresh Guids match no widget or page, and the test passes only if
		/// CreateWidgetInstance throws ArgumentException.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void CanCreateWidgetInstance2()
		{
			ui_WidgetInstance wi = CreateWidgetInstance();			
			Guid? newWidgetInstanceID = new Guid();

			try
			{
				newWidgetInstanceID = _dao.CreateWidgetInstance(Guid.NewGuid(), Guid.NewGuid(), wi.ColumnNo, wi.OrderNo,
						wi.Expanded, wi.Title, wi.State, wi.VersionNo, wi.UserCreated);
			}
			finally
			{
			}
		}

		[Test]
		public void CanUpdateWidgetInstance()
		{
			ui_WidgetInstance wi = CreateWidgetInstance();
			ui_Widget w = CreateWidgetInstance_Widget();
			ui_Page p = CreateWidgetInstance_Page();
			Guid? newWidgetInstanceID = new Guid();

			try
			{
				newWidgetInstanceID = _dao.CreateWidgetInstance(w.ID, p.ID, wi.ColumnNo, wi.OrderNo,
						wi.Expanded, wi.Title, wi.State, wi.VersionNo, wi.UserCreated);
				// The instance is looked up by its widget and page IDs, not by its own ID.
				wi = _dao.SelectWidgetInstance(w.ID, p.ID);
				// It was created with VersionNo 1, so reading back 4 shows that the update was
				// stored.
				wi.VersionNo = 4;
				// Passes the UserUpdated value from the reloaded instance as the updating user.
				_dao.UpdateWidgetInstance(wi.Id, w.ID, p.ID, wi.ColumnNo, wi.OrderNo,
						wi.Expanded, wi.Title, wi.State, wi.VersionNo, wi.UserUpdated);
				wi = _dao.SelectWidgetInstance(w.ID, p.ID);
				Assert.AreEqual(wi.VersionNo, 4);
			}
			finally
			{
				_dao.DeleteWidgetInstance(newWidgetInstanceID.Value);
				_dao.DeletePage(p.ID);
				_dao.DeleteWidget(w.ID);
			}
		}


	}
}
