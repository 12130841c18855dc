/*
 * Administers membership roles and users through the Entity Framework context that BaseDao
 * supplies. Each public method calls RenewContext before touching Context, then reads or changes
 * aspnet_Roles and aspnet_Users. Every write commits with a single SaveChanges. Reads return lists
 * of anonymous objects typed as object, so callers see only their runtime shape. Deletes and role
 * removal do nothing when the id is not found, while AddUserToRole throws ArgumentException for a
 * missing user or role.
 */
namespace Rentetia.Portal.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    using Rentetia.Portal.Core.DataInterfaces;
    using Core;

    public class AdministrationDao : BaseDao, IAdministrativeDao
    {
        public AdministrationDao()
        {
        }

        /// <summary>
        /// The connection string is passed to BaseDao unchanged.
        /// </summary>
        public AdministrationDao(string connectionString) : base(connectionString)
        {
        }

        #region IAdministrativeDao Members

        public object GetRoles()
        {
            RenewContext();

            // The database sorts by RoleName, and each row carries only RoleId, RoleName and
            // Description.
            return (from r in Context.aspnet_Roles
                    orderby r.RoleName
                    select new { r.RoleId, r.RoleName, r.Description }).ToList();
        }

        public void SaveRole(string applicationId, Guid? roleId, string roleName, string description)
        {
            // A name made only of whitespace counts as empty: "  " trims to "" and is rejected
            // before any database work.
            if (roleName == null || roleName.Trim().Equals(string.Empty))
                throw new ArgumentException("Role name cannot be null or empty.");

            RenewContext();

            aspnet_Roles role = null;

            // The lookup matches both the id and its owning application, so a role with the same
            // id under another application is not found here.
            if (roleId.HasValue)
                role = Context.aspnet_Roles.FirstOrDefault(r => r.RoleId == roleId.Value &&
                                                                r.aspnet_Applications.ApplicationId == new Guid(applicationId));

            // An existing role is updated only when it is found under the given application;
            // otherwise a new role is created, reusing the supplied id when one other than
            // Guid.Empty was given, so an id from another application yields an insert with that
            // same id.
            if (role == null || roleId.Equals(Guid.Empty) || !roleId.HasValue)
            {
                role = new aspnet_Roles();

                // The application is looked up by the same id, and FirstOrDefault leaves the
                // navigation null when none exists.
                role.aspnet_Applications = Context.aspnet_Applications.FirstOrDefault(a => a.ApplicationId == new Guid(applicationId));
                // A new role keeps the caller's id, and gets a fresh Guid when none or Guid.Empty
                // was supplied.
                role.RoleId = roleId.HasValue && roleId.Value != Guid.Empty ? roleId.Value : Guid.NewGuid();
                role.RoleName = roleName;
                // LoweredRoleName follows RoleName on both insert and update, so "Admins" stores
                // "admins".
                role.LoweredRoleName = roleName.ToLower();
                role.Description = description;

                Context.AddToaspnet_Roles(role);
            }
            else
            {
                role.RoleName = roleName;
                role.LoweredRoleName = roleName.ToLower();
                role.Description = description;
            }

            // One SaveChanges commits either the insert or the update.
            Context.SaveChanges();
        }

        public void DeleteRole(Guid roleId)
        {
            RenewContext();

            // Deletion matches the id alone, without the application filter that SaveRole applies.
            aspnet_Roles role = Context.aspnet_Roles.FirstOrDefault(r => r.RoleId == roleId);
            
            if (role != null)
            {
                Context.DeleteObject(role);
                Context.SaveChanges();
            }
        }

        public object GetUsers(string partialUsername)
        {
            RenewContext();

            // A null or empty filter returns every user. Otherwise a user matches when the text
            // occurs in the first name, last name or user name, so "ann" matches the user name
            // "joann".
            return (from u in Context.aspnet_Users
                    where partialUsername == null ||
                          partialUsername == string.Empty ||
                          u.aspnet_UserPersonalInfo.Firstname.Contains(partialUsername) ||
                          u.aspnet_UserPersonalInfo.Lastname.Contains(partialUsername) ||
                          u.UserName.Contains(partialUsername)
                    select new
                               {
                                   u.UserId,
                                   u.UserName,
                                   u.aspnet_UserPersonalInfo.Firstname,
                                   u.aspnet_UserPersonalInfo.Lastname
                               }).ToList();
        }

        public object GetUsersWithRoles(string partialUsername)
        {
            RenewContext();

            // Uses the same filter as GetUsers, and each row also lists the user's roles as RoleId
            // and RoleName pairs.
            return (from u in Context.aspnet_Users.Include("aspnet_Roles")
                    where partialUsername == null ||
                          partialUsername == string.Empty ||
                          u.aspnet_UserPersonalInfo.Firstname.Contains(partialUsername) ||
                          u.aspnet_UserPersonalInfo.Lastname.Contains(partialUsername) ||
                          u.UserName.Contains(partialUsername)
                    select new
                               {
                                   u.UserId,
                                   u.UserName,
                                   u.aspnet_UserPersonalInfo.Firstname,
                                   u.aspnet_UserPersonalInfo.Lastname,
                                   Roles = from r in u.aspnet_Roles
                                           select new { r.RoleId, r.RoleName }
                               }).ToList();
        }

        public void DeleteUser(Guid userId)
        {
            RenewContext();

            // The user's roles are loaded into the context together with the user before
            // DeleteObject marks it for deletion.
            aspnet_Users user = Context.aspnet_Users.Include("aspnet_Roles").FirstOrDefault(u => u.UserId == userId);
            
            if (user != null)
            {
                Context.DeleteObject(user);
                Context.SaveChanges();
            }
        }

        public void DeleteUserFromRole(Guid userId, Guid roleId)
        {
            RenewContext();

            aspnet_Users user = Context.aspnet_Users.Include("aspnet_Roles").FirstOrDefault(u => u.UserId == userId);

            if (user != null)
            {
                // The role is searched only among the user's loaded roles. Removing it from the
                // collection drops the link between user and role, not the role itself.
                aspnet_Roles role = user.aspnet_Roles.FirstOrDefault(ur => ur.RoleId == roleId);

                if (role != null)
                {
                    user.aspnet_Roles.Remove(role);
                    Context.SaveChanges();
                }
            }
        }

        public void AddUserToRole(Guid userId, Guid roleId)
        {
            RenewContext();
            
            aspnet_Users user = Context.aspnet_Users.Include("aspnet_Roles").FirstOrDefault(u => u.UserId == userId);
            
            if (user != null)
            {
                // The user's roles were included, so the check reads them without another query.
                aspnet_Roles role = user.aspnet_Roles.FirstOrDefault(ur => ur.RoleId == roleId);

                if (role == null)
                {
                    // The role is fetched only when the user does not already hold it. A role the
                    // user already holds makes the call do nothing.
                    aspnet_Roles newRole = Context.aspnet_Roles.FirstOrDefault(r => r.RoleId == roleId);
                    if (newRole == null)
                        throw new ArgumentException("Role not found.");

                    user.aspnet_Roles.Add(newRole);
                    Context.SaveChanges();
                }
            }
            else
            {
                // An unknown user throws here, while the delete methods ignore a missing id.
                throw new ArgumentException("User not found.");
            }
        }

        #endregion
    }
}
