/*
 * Declares operations on roles, users and role membership, with lists returned as untyped objects.
 */
namespace Rentetia.Portal.Core.DataInterfaces
{
    using System;
    using Rentetia.Portal.Core.DTO;
    using System.Data.Entity;

    public interface IAdministrativeDao
    {
        object GetRoles();
        /// <summary>
        /// roleId is nullable, so one call serves roles both with and without an existing id.
        /// </summary>
        void SaveRole(string applicationId,Guid? roleId, string roleName,string description);
        void DeleteRole(Guid roleId);
        object GetUsers(string partialUsername);
        object GetUsersWithRoles(string partialUsername);
        void DeleteUser(Guid userId);

        void DeleteUserFromRole(Guid userId, Guid roleId);

        void AddUserToRole(Guid userId, Guid roleId);
    }
}
