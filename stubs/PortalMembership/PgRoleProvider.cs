// Stand-in sign-in service: a role provider reading aspnet_Roles and aspnet_UsersInRoles, which
// the portal's AdministrationService manages. Only the members the sign-in calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Security;

namespace PortalMembership
{
    public sealed class PgRoleProvider : RoleProvider
    {
        private PgStore _store;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _store = new PgStore(config);
        }

        public override string ApplicationName { get { return _store.ApplicationName; } set { throw new NotSupportedException(); } }

        public override string[] GetRolesForUser(string username)
        {
            var roles = new List<string>();
            using (var connection = _store.Open())
            using (var reader = _store.Command(connection, "SELECT r.RoleName FROM aspnet_Roles r JOIN aspnet_UsersInRoles ur ON ur.RoleId = r.RoleId " +
                                                           "JOIN aspnet_Users u ON u.UserId = ur.UserId WHERE u.ApplicationId = @a AND r.ApplicationId = @a " +
                                                           "AND u.LoweredUserName = @p0 ORDER BY r.RoleName", (username ?? string.Empty).ToLowerInvariant()).ExecuteReader())
            {
                while (reader.Read())
                    roles.Add(reader.GetString(0));
            }
            return roles.ToArray();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return Array.Exists(GetRolesForUser(username), r => string.Equals(r, roleName, StringComparison.OrdinalIgnoreCase));
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override void CreateRole(string roleName) { throw new NotSupportedException(); }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) { throw new NotSupportedException(); }
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }
        public override string[] GetAllRoles() { throw new NotSupportedException(); }
        public override string[] GetUsersInRole(string roleName) { throw new NotSupportedException(); }
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override bool RoleExists(string roleName) { throw new NotSupportedException(); }
    }
}
