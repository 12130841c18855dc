/*
 * Declares the administration operations. Each is an HTTP GET that takes its arguments from the
 * query string and answers with a JSON string. Roles can be listed, saved and deleted. Members can
 * be searched by part of their user name, with or without their roles, deleted, and added to or
 * removed from a role. Every id arrives as text.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// Roles and members of the portal, as JSON text.
    /// </summary>
    [ServiceContract]
    public interface IAdministrationService
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetRoles();

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string SaveRole(string roleId, string roleName, string description);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string DeleteRole(string roleId);

        /// <summary>
        /// Both searches take a fragment of the user name. GetUsersWithRoles also returns each
        /// member's roles.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetUsers(string partialUserName);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetUsersWithRoles(string partialUserName);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string DeleteUser(string userId);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string AddUserToRole(string userId, string roleId);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string DeleteUserFromRole(string userId, string roleId);
    }
}
