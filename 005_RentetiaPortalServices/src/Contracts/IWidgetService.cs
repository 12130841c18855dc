using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// Widgets and pages of the portal, as JSON text; SelectWidget takes a JSON body for its Guid?.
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
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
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
