/*
 * Exposes role and user administration as service operations that each return a JSON-serialized
 * ServiceResponse. Every operation follows the same path. SetCache from ServiceBase first writes
 * the Cache-Control and JSON content-type headers. Any string ids are then parsed into Guids, the
 * shared IAdministrativeDao does the work, and IsSuccess is set to true once the DAO returns. Any
 * exception, including a malformed or null id, replaces the response with the result of
 * Utility.GetErrorResponse, so a failure reaches the caller in the same JSON shape as a success.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Core.DTO;
using Rentetia.Portal.Data;
using Newtonsoft.Json;
using Utility = Rentetia.Portal.Core.Utility;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// Single instance and single concurrency mode mean one object, and so one pair of DAOs, serves
    /// every call, with calls handled one at a time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AdministrationService : ServiceBase, IAdministrationService
    {

        private readonly IAdministrativeDao _adminDao;
        private readonly IUtilityDao _utility;

        /// <summary>
        /// Builds both DAOs with their own default connection settings; the other constructor hands
        /// one explicit connection string to both.
        /// </summary>
        public AdministrationService()
        {
            _adminDao = new AdministrationDao();
            _utility = new UtilityDao();
        }

        public AdministrationService(string connectionString)
        {
            _adminDao = new AdministrationDao(connectionString);
            _utility = new UtilityDao(connectionString);
        }

        public string GetRoles()
        {
            var response = new ServiceResponse();

            try
            {
                // Headers are written before the DAO call, so even a request that then fails
                // carries the max-age of 1000 seconds.
                SetCache();

                response.IsSuccess = true;
                response.Payload = _adminDao.GetRoles();
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }

        public string SaveRole(string roleId, string roleName, string description)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                SetCache();

                Guid? finalRoleId;

                // A null, empty or whitespace-only id becomes null, e.g. "  " trims to empty. Any
                // other text must parse as a Guid or new Guid throws FormatException, which the
                // catch turns into an error response.
                if (roleId != null && !roleId.Trim().Equals(string.Empty))
                    finalRoleId = new Guid(roleId);
                else
                    finalRoleId = null;

                // The role is saved under the Constants.APPLICATION name, and a null id is passed
                // to the DAO unchanged.
                _adminDao.SaveRole(Constants.APPLICATION, finalRoleId, roleName, description);

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }
            return JsonConvert.SerializeObject(response);
        }

        public string DeleteRole(string roleId)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                SetCache();
                
                // A null roleId makes new Guid throw, so the DAO is never called and the caller
                // gets an error response.
                _adminDao.DeleteRole(new Guid(roleId));
                
                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }
            return JsonConvert.SerializeObject(response);
        }

        public string GetUsers(string partialUserName)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();
                
                // partialUserName is passed to the DAO unchanged, including null or empty text.
                response.Payload = _adminDao.GetUsers(partialUserName);

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }
            return JsonConvert.SerializeObject(response);
        }

        public string GetUsersWithRoles(string partialUserName)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();
                
                response.Payload = _adminDao.GetUsersWithRoles(partialUserName);

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }
            return JsonConvert.SerializeObject(response);
        }

        public string DeleteUser(string userId)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();

                _adminDao.DeleteUser(new Guid(userId));

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }
            return JsonConvert.SerializeObject(response);
        }

        public string AddUserToRole(string userId, string roleId)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();
                
                // Both ids are parsed before the DAO call, so one malformed id stops the operation
                // before anything is changed.
                _adminDao.AddUserToRole(new Guid(userId), new Guid(roleId));

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }
            return JsonConvert.SerializeObject(response);
        }

        public string DeleteUserFromRole(string userId, string roleId)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();

                _adminDao.DeleteUserFromRole(new Guid(userId), new Guid(roleId));

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }
            return JsonConvert.SerializeObject(response);
        }
    }
}
