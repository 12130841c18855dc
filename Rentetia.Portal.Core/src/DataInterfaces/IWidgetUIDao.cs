/*
 * Declares the data access contract for portal widgets, widget instances and pages, each with
 * select, create, update and delete members. Create members return the new record's Guid. Widget
 * and page create and update come both as an entity-object form and as a flat form taking each
 * column plus the acting user's name. An instance links a widget Guid to a page Guid at a column
 * and order position.
 */
using System;

namespace Rentetia.Portal.Core.DataInterfaces
{
    public interface IWidgetUIDao
    {
        /// <summary>
        /// The id is a nullable Guid, so a call can pass null for it and give only a name.
        /// </summary>
        ui_Widget SelectWidget(Guid? id, string name);
        Guid      CreateWidget(ui_Widget widget);
        Guid      CreateWidget(string name, string url, string desc, int version, string author, bool isDefault, string body, string defaultState, string icon, int orderNo, string userCreated);
        void      UpdateWidget(Guid id, string name, string url, string desc, int version, string author, bool isDefault, string body, string defaultState, string icon, int orderNo, string userUpdated);
        void      DeleteWidget(Guid id);

        ui_WidgetInstance SelectWidgetInstance(Guid? widgetId, Guid? pageId);
        Guid              CreateWidgetInstance(Guid widgetId, Guid pageId, int colNo, int orderNo, bool isExpanded, string title, string state, int version, string userCreated);
        void              UpdateWidget(ui_Widget widget);
        void              UpdateWidgetInstance(Guid id, Guid widgetId, Guid pageId, int colNo, int orderNo, bool isExpanded, string title, string state, int version, string userUpdated);
        void              DeleteWidgetInstance(Guid id);

        ui_Page SelectPage(string title, Guid userId);
        Guid    CreatePage(ui_Page page);
        Guid    CreatePage(string title, Guid userId, int version, int layoutType, string userCreated);
        void    UpdatePage(ui_Page page);
        void    UpdatePage(Guid id, string title, Guid userId, int version, int layoutType, string userUpdated);
        void    DeletePage(Guid id);
    }
}
