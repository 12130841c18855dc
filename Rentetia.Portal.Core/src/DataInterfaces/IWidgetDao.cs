/*
 * Declares persistence for widget definitions, widget instances placed on pages, and per-user
 * pages. Most create and update operations have two overloads, one taking the entity object and
 * one taking its individual values; pages can also be identified by user id or by username.
 */
namespace Rentetia.Portal.Core.DataInterfaces
{
    using System;
    using System.Collections.Generic;
    using Rentetia.Portal.Core;

    public interface IWidgetDao
    {
        ui_Widget SelectWidget(Guid? id, string name);

        Guid CreateWidget(ui_Widget widget);

        Guid CreateWidget(string name, string url, string desc, int version, string author, bool isDefault, string body, string defaultState, string icon, int orderNo, string userCreated);

        void UpdateWidget(Guid id, string name, string url, string desc, int version, string author, bool isDefault, string body, string defaultState, string icon, int orderNo, string userUpdated);

        void DeleteWidget(Guid id);

        /// <summary>
        /// Returns widget definitions, while the overload taking a pageId returns the widget
        /// instances on that page.
        /// </summary>
        List<ui_Widget> SelectWidgets();

        ui_WidgetInstance SelectWidgetInstance(Guid? widgetId, Guid? pageId);
        Guid CreateWidgetInstance(Guid widgetId, Guid pageId, int colNo, int orderNo, bool isExpanded, string title, string state, int version, string userCreated);

        void UpdateWidget(ui_Widget widget);

        void UpdateWidgetInstance(Guid id, Guid widgetId, Guid pageId, int colNo, int orderNo, bool isExpanded, string title, string state, int version, string userUpdated);

        void DeleteWidgetInstance(Guid id);

        List<ui_WidgetInstance> SelectWidgets(Guid pageId);

        ui_Page SelectPage(string title, string username);

        List<ui_Page> SelectPages(string username);

        Guid CreatePage(ui_Page page);

        Guid CreatePage(string title, Guid userId, int version, int layoutType, string userCreated);

        /// <summary>
        /// Unlike the Guid-returning overloads, this one names the user by username and returns the
        /// created page itself.
        /// </summary>
        ui_Page CreatePage(string title, string username, int version, int layoutType, string userCreated);

        void UpdatePage(ui_Page page);

        void UpdatePage(Guid id, string title, Guid userId, int version, int layoutType, string userUpdated);

        /// <summary>
        /// Takes layoutId, where the value-based overload by user id takes version and layoutType.
        /// </summary>
        void UpdatePage(Guid id, string title, string username, int layoutId);

        void DeletePage(Guid id);
    }
}
