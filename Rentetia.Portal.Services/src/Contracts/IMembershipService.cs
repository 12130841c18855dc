/*
 * Declares member operations that answer with JSON text. Password mail, detail lookup and avatar
 * choice are GETs with query-string arguments. Registration and saving details are POSTs with a
 * wrapped request, so the JSON body must hold the User under the parameter name, as in { "user": {
 * ... } }, not a bare User object.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Rentetia.Portal.Core.DTO;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// Registration and member details, as JSON text; a User travels as a JSON body.
    /// </summary>
    [ServiceContract]
    public interface IMembershipService
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string SendPasswordViaEmail(string emailAddress);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetUserDetails(string userGuidAsString);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string SaveAvatarFromLayout(string userGuid, string layout);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        string RegisterUser(User user);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        string SaveUserDetails(User user);
    }
}
