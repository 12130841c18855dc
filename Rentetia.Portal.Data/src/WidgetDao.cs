using System;
using System.Collections.Generic;
using System.Linq;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using System.Transactions;

namespace Rentetia.Portal.Data
{
    public class WidgetDao : BaseDao, IWidgetDao
    {
        private static IWidgetDao _instance;

        public WidgetDao()
        { }

        public WidgetDao(string connectionString) : base(connectionString)
        { }

        /// <summary>
        /// A singleton accessor.
        /// </summary>
        public static IWidgetDao Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WidgetDao();
                }
                return _instance;
            }
        }

        #region Widget related

        public ui_Widget SelectWidget(Guid? id, string name)
        {
            RenewContext();
            var widget = from w in Context.ui_Widget
                         where
                         ((name == null)
                         || ((name != null)
                            && (w.Name == name)))
                         && ((id.HasValue == false) || (
                         (id.HasValue)
                         && (w.ID == id.Value)))
                         select w;
            return widget.FirstOrDefault();

        }

        public List<ui_WidgetInstance> SelectWidgets(Guid pageId)
        {
            RenewContext();

            // returns only widgets associated with the page
            return (from wi in Context.ui_WidgetInstance.Include("ui_Widget")
                    where wi.ui_Page.ID == pageId
                    orderby wi.OrderNo
                    select wi).ToList();
        }

        /// <summary>
        /// Selects all widgets available to the user, including widgets that may not yet
        /// be related to his/her pages.
        /// </summary>
        /// <returns>List of widgets.</returns>
        public List<ui_Widget> SelectWidgets()
        {
            RenewContext();
            var widgets = from w in Context.ui_Widget
                          orderby w.OrderNo
                          select w;
            return widgets.ToList();
        }

        /// <summary>
        /// Creates a new widget.
        /// </summary>
        /// <param name="widget">Widget to create.</param>
        /// <returns>Id for the newly created widget.</returns>
        public Guid CreateWidget(ui_Widget widget)
        {
            return CreateWidget(widget.Name, widget.Url, widget.Description,
                widget.VersionNo, widget.Author, widget.IsDefault, widget.Body,
                widget.DefaultState, widget.Icon, widget.OrderNo, widget.UserCreated);
        }

        /// <summary>
        /// Creates a new widget.
        /// </summary>
        /// <param name="name">Unique identifier of the widget.</param>
        /// <param name="url">URL where JSON is found.</param>
        /// <param name="desc">Caption of the widget.</param>
        /// <param name="version">Version number of the widget.</param>
        /// <param name="author">Author of this widget.</param>
        /// <param name="isDefault">True when we want this widget to be loaded by default.</param>
        /// <param name="body">Body of the widget.</param>
        /// <param name="defaultState">Default state (size) of this widget.</param>
        /// <param name="icon">URL to the widget icon.</param>
        /// <param name="orderNo">Order number of this particular widget.</param>
        /// <param name="userCreated">User who is initiating this creation.</param>
        /// <returns>The new widget's id.</returns>
        public Guid CreateWidget(string name, string url, string desc, int version, 
            string author, bool isDefault, string body, string defaultState, string icon,
            int orderNo, string userCreated)
        {
            RenewContext();
            ui_Widget w = new ui_Widget();
            Guid id = Guid.NewGuid();
            w.ID = id;
            w.Name = name;
            w.Url = url;
            w.Description = desc;
            w.VersionNo = version;
            w.Author = author;
            w.IsDefault = isDefault;
            w.Body = body;
            w.DefaultState = defaultState;
            w.Icon = icon;
            w.OrderNo = orderNo;

            w.UserCreated = userCreated;
            w.DateCreated = DateTime.Now;
            Context.AddToui_Widget(w);
            Context.SaveChanges();

            return id;
        }

        /// <summary>
        /// Updates a widget.
        /// </summary>
        /// <param name="widget">Widget to update.</param>
        public void UpdateWidget(ui_Widget widget)
        {
            UpdateWidget(widget.ID, widget.Name, widget.Url, widget.Description,
                widget.VersionNo, widget.Author, widget.IsDefault, widget.Body,
                widget.DefaultState, widget.Icon, widget.OrderNo, widget.UserUpdated);
        }

        /// <summary>
        /// Updates a widget.
        /// </summary>
        /// <param name="id">Id of the widget to update.</param>
        /// <param name="name">Name of the widget to update.</param>
        /// <param name="url">URL where JSON is found.</param>
        /// <param name="desc">Caption of the widget.</param>
        /// <param name="version">Version number of the widget.</param>
        /// <param name="author">Author of this widget.</param>
        /// <param name="isDefault">True when we want this widget to be loaded by default.</param>
        /// <param name="body">Body of the widget.</param>
        /// <param name="defaultState">Default state (size) of this widget.</param>
        /// <param name="icon">URL to the widget icon.</param>
        /// <param name="orderNo">Order number of this particular widget.</param>
        /// <param name="userUpdated">User who is initiating this update.</param>
        public void UpdateWidget(Guid id, string name, string url, string desc, int version,
            string author, bool isDefault, string body, string defaultState, string icon, int orderNo,
            string userUpdated)
        {
            RenewContext();
            ui_Widget w = Context.ui_Widget.FirstOrDefault(widget => widget.ID == id);
            if (w != null)
            {
                w.Name = name;
                w.Url = url;
                w.Description = desc;
                w.VersionNo = version;
                w.Author = author;
                w.IsDefault = isDefault;
                w.Body = body;
                w.DefaultState = defaultState;
                w.Icon = icon;
                w.OrderNo = orderNo;

                w.UserUpdated = userUpdated;
                w.DateUpdated = DateTime.Now;
            }

            Context.SaveChanges();
        }

        /// <summary>
        /// Deletes a widget.
        /// </summary>
        /// <param name="id">Id of the widget.</param>
        public void DeleteWidget(Guid id)
        {
            RenewContext();
            ui_Widget w = Context.ui_Widget.FirstOrDefault(widget => widget.ID == id);
            if (w != null)
            {
                Context.DeleteObject(w);
                Context.SaveChanges();
            }
        }

        #endregion Widget related

        #region Widget instance related

        /// <summary>
        /// Selects a widget instance.
        /// </summary>
        /// <param name="widgetId">Id of the widget, or null for any widget.</param>
        /// <param name="pageId">Id of the page, or null for any page.</param>
        /// <returns>Widget instance.</returns>
        public ui_WidgetInstance SelectWidgetInstance(Guid? widgetId, Guid? pageId)
        {
            RenewContext();
            var instance = from wi in Context.ui_WidgetInstance
                           where
                              (!widgetId.HasValue || wi.ui_Widget.ID == widgetId.Value)
                              && (!pageId.HasValue || wi.ui_Page.ID == pageId.Value)
                           select wi;
            return instance.FirstOrDefault();
        }

        /// <summary>
        /// Creates a new widget instance.
        /// </summary>
        /// <returns>Id of the new widget instance.</returns>
        public Guid CreateWidgetInstance(Guid widgetId, Guid pageId, int colNo, 
            int orderNo, bool isExpanded, string title, string state, int version, 
            string userCreated)
        {
            RenewContext();
            ui_WidgetInstance widgetInstance = new ui_WidgetInstance();
            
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

            widgetInstance.Id = Guid.NewGuid();
            widgetInstance.ui_Page = page;
            widgetInstance.ui_Widget = widget;
            widgetInstance.ColumnNo = colNo;
            widgetInstance.OrderNo = orderNo;
            widgetInstance.Expanded = isExpanded;
            widgetInstance.Title = title;
            widgetInstance.State = state;
            widgetInstance.VersionNo = version;

            widgetInstance.UserCreated = userCreated;
            widgetInstance.DateCreated = DateTime.Now;
            Context.AddToui_WidgetInstance(widgetInstance);
            Context.SaveChanges();

            return widgetInstance.Id;
        }

        /// <summary>
        /// Updates a widget instance.
        /// </summary>
        /// <param name="id">Id of the widget instance to update.</param>
        public void UpdateWidgetInstance(Guid id, Guid widgetId, Guid pageId, int colNo,
            int orderNo, bool isExpanded, string title, string state,
            int version, string userUpdated)
        {
            RenewContext();
            // fetch child objects as well
            ui_WidgetInstance widgetInstance = Context.ui_WidgetInstance.Include("ui_Page")
                .Include("ui_Widget").FirstOrDefault(w => w.Id == id);
            if (widgetInstance == null)
            {
                throw new ArgumentException(string.Format("The widget instance (id={0}) does not exist.", id));
            }
            if (widgetInstance.ui_Widget.ID != widgetId)
            {
                ui_Widget widget = Context.ui_Widget.FirstOrDefault(w => w.ID == widgetId);
                if (widget == null)
                {
                    throw new ArgumentException(string.Format("Widget id {0} not found for update of widget instance {1}", widgetId, id));
                }
                widgetInstance.ui_Widget = widget;
            }
            if (widgetInstance.ui_Page.ID != pageId)
            {
                ui_Page page = Context.ui_Page.FirstOrDefault(p => p.ID == pageId);
                if (page == null)
                {
                    throw new ArgumentException(string.Format("Page id {0} not found for update of widget instance {1}", pageId, id));
                }
                widgetInstance.ui_Page = page;
            }
            widgetInstance.ColumnNo = colNo;
            widgetInstance.OrderNo = orderNo;
            widgetInstance.Expanded = isExpanded;
            widgetInstance.Title = title;
            widgetInstance.State = state;
            widgetInstance.VersionNo = version;

            widgetInstance.UserUpdated = userUpdated;
            widgetInstance.DateUpdated = DateTime.Now;
            Context.SaveChanges();
        }

        /// <summary>
        /// Deletes a widget instance.
        /// </summary>
        /// <param name="id">Id of the widget instance to delete.</param>
        public void DeleteWidgetInstance(Guid id)
        {
            RenewContext();
            ui_WidgetInstance widgetInstance = Context.ui_WidgetInstance.
                FirstOrDefault(wi => wi.Id == id);
            if (widgetInstance != null)
            {
                Context.DeleteObject(widgetInstance);
                Context.SaveChanges();
            }
        }

        #endregion Widget instance related

        #region Page related

        /// <summary>
        /// Selects pages a user owns.
        /// </summary>
        /// <param name="username">Username.</param>
        /// <returns>List of pages.</returns>
        public List<ui_Page> SelectPages(string username)
        {
            aspnet_Users user;
            Guid? userId = null;

            RenewContext();

            user = Context.aspnet_Users.FirstOrDefault(u => u.UserName == username);
            if (user != null)
            {
                userId = user.UserId;

                var pages = from p in Context.ui_Page.Include("ui_Layout")
                            where p.UserId == userId
                            select p;

                return pages.ToList();
            }
            else return null;
        }

        /// <summary>
        /// Selects a page based on title and username.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="username">Username.</param>
        /// <returns>A page.</returns>
        public ui_Page SelectPage(string title, string username)
        {
            RenewContext();
            var user = Context.aspnet_Users.FirstOrDefault(u => u.UserName == username);
            if (user == null) return null;
            Guid? userId = user.UserId;
            var page = from p in Context.ui_Page.Include("ui_Layout")
                       where ((p.Title == title) && (p.UserId == userId))
                       select p;
            return page.FirstOrDefault();
        }

        /// <summary>
        /// Creates a new page.
        /// </summary>
        /// <param name="page">Page that's to be created.</param>
        /// <returns>Newly created page's id.</returns>
        public Guid CreatePage(ui_Page page)
        {
            return CreatePage(page.Title, page.UserId, page.VersionNo, page.LayoutType, page.UserCreated);
        }

        /// <summary>
        /// Creates a new page.
        /// </summary>
        /// <param name="title">Title for the new page.</param>
        /// <param name="userId">Id of the user we're creating this page for.</param>
        /// <param name="version">Version number.</param>
        /// <param name="layoutType">Layout type.</param>
        /// <returns>Newly created page's id.</returns>
        public Guid CreatePage(string title, Guid userId, int version, int layoutType, string userCreated)
        {
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, 
                new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                }))
            {
                RenewContext();
                ui_Page p = new ui_Page();
                p.ID = Guid.NewGuid();
                p.Title = title;
                p.UserId = userId;
                p.VersionNo = version;
                p.LayoutType = layoutType;
                p.UserCreated = userCreated;
                p.DateCreated = DateTime.Now;
                Context.AddToui_Page(p);
                Context.SaveChanges();
                ts.Complete();
                return p.ID;
            }
        }

        /// <summary>
        /// Creates a page.
        /// </summary>
        /// <param name="title">Title of the new page.</param>
        /// <param name="username">Username.</param>
        /// <param name="version">Version.</param>
        /// <param name="layoutType">Type of layout (default is 1).</param>
        /// <returns>Newly created page.</returns>
        public ui_Page CreatePage(string title, string username, int version, 
            int layoutType, string userCreated)
        {
            Guid userId = new Guid();

            // Get the user id first, in its own scope.
            RenewContext();
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required,
                new TransactionOptions
                    {
                        IsolationLevel = IsolationLevel.ReadUncommitted
                    }))
            {
                var user = Context.aspnet_Users.FirstOrDefault(
                    u => u.UserName == username);
                if (user == null)
                    throw new ArgumentException(string.Format("User: {0} not found.", username));
                userId = user.UserId;
            }

            RenewContext();
            ui_Page p = new ui_Page();
            p.ID = Guid.NewGuid();
            p.Title = title;
            p.UserId = userId;
            p.VersionNo = version;
            p.LayoutType = layoutType;
            p.UserCreated = userCreated;
            p.DateCreated = DateTime.Now;
            Context.AddToui_Page(p);
            Context.SaveChanges();
            return p;
        }

        /// <summary>
        /// Updates a page.
        /// </summary>
        /// <param name="page">Page that we want to update.</param>
        public void UpdatePage(ui_Page page)
        {
            UpdatePage(page.ID, page.Title, page.UserId, page.VersionNo, page.LayoutType, page.UserUpdated);
        }

        /// <summary>
        /// Updates a page.
        /// </summary>
        /// <param name="id">Id of the page whose fields we want to update.</param>
        /// <param name="title">Title.</param>
        /// <param name="userId">Id of the user this page is for.</param>
        /// <param name="layoutType">Type of layout.</param>
        /// <param name="version">Update version.</param>
        public void UpdatePage(Guid id, string title, Guid userId, int version, 
            int layoutType, string userUpdated)
        {
            RenewContext();
            ui_Page p = Context.ui_Page.FirstOrDefault(page => page.ID == id);
            if (p == null)
            {
                throw new ArgumentException(string.Format("Page id: {0} not found.", id));
            }
            p.Title = title;
            p.UserId = userId;
            p.VersionNo = version;
            p.LayoutType = layoutType;
            p.UserUpdated = userUpdated;
            p.DateUpdated = DateTime.Now;
            Context.SaveChanges();
        }

        /// <summary>
        /// Updates a page.
        /// </summary>
        /// <param name="id">Id of the page.</param>
        /// <param name="title">Title of the page.</param>
        /// <param name="username">Username.</param>
        /// <param name="layoutId">Id of effective layout.</param>
        public void UpdatePage(Guid id, string title, string username, int layoutId)
        {
            RenewContext();
            ui_Page p = Context.ui_Page.FirstOrDefault(page => page.ID == id);
            if (p == null)
            {
                throw new ArgumentException(string.Format("Page id: {0} not found.", id));
            }
            p.Title = title;
            p.LayoutType = layoutId;
            p.UserUpdated = username;
            p.DateUpdated = DateTime.Now;
            Context.SaveChanges();
        }

        /// <summary>
        /// Deletes a page.
        /// </summary>
        /// <param name="id">Id of the page we want to delete.</param>
        public void DeletePage(Guid id)
        {
            RenewContext();
            ui_Page p = Context.ui_Page.FirstOrDefault(page => page.ID == id);
            if (p != null)
            {
                Context.DeleteObject(p);
            }
            Context.SaveChanges();
        }

        #endregion Page related
    }
}
