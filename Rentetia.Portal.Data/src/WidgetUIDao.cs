/*
 * Stores and reads three kinds of UI records: widgets, pages, and widget instances that place one
 * widget on one page. Every method first calls RenewContext and then works through the inherited
 * Context, and write methods end with SaveChanges. Create methods generate the new Guid and
 * creation time themselves and return the id. The overloads that take an entity copy its fields
 * out and forward them to the parameter overloads. Instance create and update methods look up the
 * referenced page and widget before linking them, and reject ids that match nothing.
 */
using System;
using System.Linq;

using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;

namespace Rentetia.Portal.Data
{
    public class WidgetUIDao : BaseDao, IWidgetUIDao
    {
        /// <summary>
        /// Shared object handed out by Instance, built lazily with the parameterless constructor.
        /// </summary>
        private static IWidgetUIDao _instance;

        public WidgetUIDao() : base() { }
        public WidgetUIDao(string connectionString) : base(connectionString) { }

        /// <summary>
        /// Creates the object on first read and returns that same object on every later read. The
        /// connection-string constructor is not used by this path.
        /// </summary>
        public static IWidgetUIDao Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WidgetUIDao();
                }
                return _instance;
            }
        }

        #region Widget Methods

        /// <summary>
        /// Each filter is skipped when its argument is null, and the name filter also when it is
        /// empty. So SelectWidget(null, null) returns the first widget found, while
        /// SelectWidget(id, "x") needs both to match. Returns null when nothing matches.
        /// </summary>
        public ui_Widget SelectWidget(Guid? id, string name)
        {
            RenewContext();

            var result = from w in Context.ui_Widget
                         where (name == null || name == "" || w.Name == name) && (id == null || w.ID == id.Value)
                         select w;
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Only the listed fields are copied, so any ID or DateCreated already on the passed entity
        /// is ignored and replaced.
        /// </summary>
        public Guid CreateWidget(ui_Widget widget)
        {
            return CreateWidget(widget.Name, widget.Url, widget.Description, widget.VersionNo, widget.Author, widget.IsDefault, widget.Body, widget.DefaultState, widget.Icon, widget.OrderNo, widget.UserCreated);
        }

        public Guid CreateWidget(string name, string url, string desc, int version, string author, bool isDefault, string body, string defaultState, string icon, int orderNo, string userCreated)
        {
            RenewContext();

            ui_Widget widget = new ui_Widget();
            // The id is generated here rather than by the store, so it can be returned without
            // reading the saved row back.
            Guid id = Guid.NewGuid();

            widget.ID = id;
            widget.Name = name;
            widget.Url = url;
            widget.Description = desc;
            widget.VersionNo = version;
            widget.Author = author;
            widget.IsDefault = isDefault;
            widget.Body = body;
            widget.DefaultState = defaultState;
            widget.Icon = icon;
            widget.OrderNo = orderNo;
            widget.UserCreated = userCreated;
            // DateTime.Now gives local server time; every timestamp set in this class comes from
            // it.
            widget.DateCreated = System.DateTime.Now;

            Context.AddToui_Widget(widget);
            Context.SaveChanges();

            return id;
        }

        /// <summary>
        /// Passes UserUpdated as the updating user; DateUpdated is taken from the clock, not from
        /// the entity.
        /// </summary>
        public void UpdateWidget(ui_Widget widget)
        {
            UpdateWidget(widget.ID, widget.Name, widget.Url, widget.Description, widget.VersionNo, widget.Author, widget.IsDefault, widget.Body, widget.DefaultState, widget.Icon, widget.OrderNo, widget.UserUpdated);
        }

        public void UpdateWidget(Guid id, string name, string url, string desc, int version, string author, bool isDefault, string body, string defaultState, string icon, int orderNo, string userUpdated)
        {
            RenewContext();

            // When no widget has this id, no field is changed and no exception is thrown.
            ui_Widget widget = Context.ui_Widget.FirstOrDefault(w => w.ID == id);
            if (widget != null)
            {
                widget.Name = name;
                widget.Url = url;
                widget.Description = desc;
                widget.VersionNo = version;
                widget.Author = author;
                widget.IsDefault = isDefault;
                widget.Body = body;
                widget.DefaultState = defaultState;
                widget.Icon = icon;
                widget.OrderNo = orderNo;
                widget.UserUpdated = userUpdated;
                widget.DateUpdated = System.DateTime.Now;
            }
            Context.SaveChanges();
        }

        /// <summary>
        /// An unknown id is ignored, and SaveChanges runs only when a widget was actually removed.
        /// </summary>
        public void DeleteWidget(Guid id)
        {
            RenewContext();

            ui_Widget widget = Context.ui_Widget.FirstOrDefault(w => w.ID == id);
            if (widget != null)
            {
                Context.DeleteObject(widget);
                Context.SaveChanges();
            }
        }

        #endregion

        #region Widget Instances

        /// <summary>
        /// Uses the same null-means-any rule as SelectWidget. With both ids it finds that widget's
        /// instance on that page; with one id null it returns the first instance matching the
        /// other, or null.
        /// </summary>
        public ui_WidgetInstance SelectWidgetInstance(Guid? widgetId, Guid? pageId)
        {
            RenewContext();

            var query = from wi in Context.ui_WidgetInstance
                        where (widgetId == null || wi.ui_Widget.ID == widgetId.Value) &&
                            (pageId == null || wi.ui_Page.ID == pageId.Value)
                        select wi;
            return query.FirstOrDefault();
        }

        public Guid CreateWidgetInstance(Guid widgetId, Guid pageId, int colNo, int orderNo, bool isExpanded, string title, string state, int version, string userCreated)
        {
            RenewContext();

            ui_WidgetInstance wi = new ui_WidgetInstance();

            // Both references are resolved before the instance is added to Context. An unknown
            // page or widget id throws ArgumentException before SaveChanges, so no row is written.
            ui_Page page = Context.ui_Page.FirstOrDefault(p => p.ID == pageId);
            if (page == null)
            {
                throw new ArgumentException(string.Format("Page (id: {0}) does not exist.", pageId));
            }

            ui_Widget widget = Context.ui_Widget.FirstOrDefault(w => w.ID == widgetId);
            if (widget == null)
            {
                throw new ArgumentException(string.Format("Widget (id: {0}) does not exist.", widgetId));
            }

            wi.Id = Guid.NewGuid();
            wi.ui_Page = page;
            wi.ui_Widget = widget;
            wi.ColumnNo = colNo;
            wi.OrderNo = orderNo;
            wi.Expanded = isExpanded;
            wi.Title = title;
            wi.State = state;
            wi.VersionNo = version;
            wi.UserCreated = userCreated;
            wi.DateCreated = DateTime.Now;

            Context.AddToui_WidgetInstance(wi);
            Context.SaveChanges();
            // The instance key property is Id, while widgets and pages use ID.
            return wi.Id;
        }

        public void UpdateWidgetInstance(Guid id, Guid widgetId, Guid pageId, int colNo, int orderNo, bool isExpanded, string title, string state, int version, string userUpdated)
        {
            RenewContext();

            // Include loads the current page and widget, so wi.ui_Widget.ID and wi.ui_Page.ID can
            // be compared below. An unknown instance id throws.
            ui_WidgetInstance wi = Context.ui_WidgetInstance.Include("ui_Page").Include("ui_Widget").FirstOrDefault(w => w.Id == id);
            if (wi == null)
            {
                throw new ArgumentException(string.Format("The widget instance (id={0}) does not exist.", id));
            }
            // The widget is looked up only when the id differs from the current one. Because
            // SaveChanges runs only at the end, a throw here or at the page check leaves the
            // stored row unchanged by this call.
            if (wi.ui_Widget.ID != widgetId)
            {
                ui_Widget widget = Context.ui_Widget.FirstOrDefault(w => w.ID == widgetId);
                if (widget == null)
                {
                    throw new ArgumentException(string.Format("Widget id {0} not found for update of widget instance {1}", widgetId, id));
                }
                wi.ui_Widget = widget;
            }
            if (wi.ui_Page.ID != pageId)
            {
                ui_Page page = Context.ui_Page.FirstOrDefault(p => p.ID == pageId);
                if (page == null)
                {
                    throw new ArgumentException(string.Format("Page id {0} not found for update of widget instance {1}", pageId, id));
                }
                wi.ui_Page = page;
            }
            // The remaining fields are overwritten unconditionally. Callers must therefore pass
            // the current values for anything they do not mean to change.
            wi.ColumnNo = colNo;
            wi.OrderNo = orderNo;
            wi.Expanded = isExpanded;
            wi.Title = title;
            wi.State = state;
            wi.VersionNo = version;
            wi.UserUpdated = userUpdated;
            wi.DateUpdated = System.DateTime.Now;
            Context.SaveChanges();
        }

        public void DeleteWidgetInstance(Guid id)
        {
            RenewContext();

            var wi = Context.ui_WidgetInstance.FirstOrDefault(w => w.Id == id);
            if (wi != null)
            {
                Context.DeleteObject(wi);
                Context.SaveChanges();
            }
        }

        #endregion

        #region Page methods

        /// <summary>
        /// Needs an exact match on both title and owner id, and returns null when no page matches.
        /// </summary>
        public ui_Page SelectPage(string title, Guid userId)
        {
            RenewContext();

            var page = from p in Context.ui_Page
                       where p.Title == title && p.UserId == userId
                       select p;

            return page.FirstOrDefault();
        }

        /// <summary>
        /// Forwards UserCreated from the entity; its ID and DateCreated are replaced with new
        /// values.
        /// </summary>
        public Guid CreatePage(ui_Page page)
        {
            return CreatePage(page.Title, page.UserId, page.VersionNo, page.LayoutType, page.UserCreated);
        }

        public Guid CreatePage(string title, Guid userId, int version, int layoutType, string userCreated)
        {
            RenewContext();
            ui_Page page = new ui_Page();

            page.ID = Guid.NewGuid();
            page.Title = title;
            page.UserId = userId;
            page.VersionNo = version;
            page.LayoutType = layoutType;
            page.UserCreated = userCreated;
            page.DateCreated = System.DateTime.Now;

            Context.AddToui_Page(page);
            Context.SaveChanges();

            return page.ID;
        }

        public void UpdatePage(ui_Page page)
        {
            UpdatePage(page.ID, page.Title, page.UserId, page.VersionNo, page.LayoutType, page.UserUpdated);
        }

        /// <summary>
        /// Unlike UpdateWidget, an unknown page id here throws ArgumentException.
        /// </summary>
        public void UpdatePage(Guid id, string title, Guid userId, int version, int layoutType, string userUpdated)
        {
            RenewContext();

            ui_Page page = Context.ui_Page.FirstOrDefault(p => p.ID == id);
            if (page == null)
            {
                throw new ArgumentException(string.Format("Page id: {0} not found.", id));
            }
            page.Title = title;
            page.UserId = userId;
            page.VersionNo = version;
            page.LayoutType = layoutType;
            page.UserUpdated = userUpdated;
            page.DateUpdated = System.DateTime.Now;

            Context.SaveChanges();
        }

        /// <summary>
        /// A missing page is not treated as an error, and SaveChanges is called whether or not
        /// anything was deleted.
        /// </summary>
        public void DeletePage(Guid id)
        {
            RenewContext();

            ui_Page page = Context.ui_Page.FirstOrDefault(p => p.ID == id);
            if (page != null)
            {
                Context.DeleteObject(page);
            }
            Context.SaveChanges();
        }

        #endregion

    }
}
