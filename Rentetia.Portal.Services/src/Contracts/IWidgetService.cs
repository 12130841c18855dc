/*
 * Declares the widget and page operations, all answering with JSON text. Widgets are created from
 * eleven query-string values, listed and looked up. Pages are tied to a username and can be
 * created, listed, fetched by title, edited and deleted, and the widgets placed on a page are
 * listed by page id. SelectWidget is the only POST: it reads its id from the body and its name
 * from the URI.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// Widgets and pages of the portal, as JSON text.
    /// </summary>
    [ServiceContract]
    public interface IWidgetService
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string LoadWidgets();

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string CreateWidget(string name, string url, string desc, int version, string author, bool isDefault,
            string body, string defaultState, string icon, int orderNo, string userCreated);

        [OperationContract]
        // The id is the JSON body ("..." or null): Mono reads one body parameter, and no Guid? from a query string.
        [WebInvoke(Method = "POST", UriTemplate = "SelectWidget?name={name}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string SelectWidget(Guid? id, string name);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string SelectPages(string username);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string SelectWidgets(string pageId);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string SelectPage(string title, string username);

        /// <summary>
        /// CreatePage takes the layout as an integer, while EditPage takes it as the string
        /// layoutId.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string CreatePage(string title, string username, int layoutType);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string DeletePage(string pageId);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string EditPage(string pageId, string title, string username, string layoutId);
    }
}
