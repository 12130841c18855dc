// Stand-in sign-in service: a membership provider over aspnet_Users (shared with the portal's
// model) and aspnet_Membership. Only the members the portal calls; passwords are kept as given,
// so that GetPassword can mail them, as the portal's password e-mail needs.
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Web.Security;
using Npgsql;

namespace PortalMembership
{
    public sealed class PgMembershipProvider : MembershipProvider
    {
        private const string SelectUser = "SELECT u.UserId, u.UserName, m.Email, m.Comment, m.IsApproved, m.IsLockedOut, m.CreateDate, " +
            "m.LastLoginDate, u.LastActivityDate, m.LastPasswordChangedDate, m.LastLockoutDate " +
            "FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId WHERE u.ApplicationId = @a AND ";
        private PgStore _store;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _store = new PgStore(config);
        }

        public override string ApplicationName { get { return _store.ApplicationName; } set { throw new NotSupportedException(); } }
        public override bool EnablePasswordReset { get { return false; } }
        public override bool EnablePasswordRetrieval { get { return true; } }
        public override int MaxInvalidPasswordAttempts { get { return 5; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override int MinRequiredPasswordLength { get { return 6; } }
        public override int PasswordAttemptWindow { get { return 10; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Clear; } }
        public override string PasswordStrengthRegularExpression { get { return string.Empty; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override bool RequiresUniqueEmail { get { return true; } }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion,
            string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            if (string.IsNullOrWhiteSpace(username))
                status = MembershipCreateStatus.InvalidUserName;
            else if (password == null || password.Length < MinRequiredPasswordLength)
                status = MembershipCreateStatus.InvalidPassword;
            else if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                status = MembershipCreateStatus.InvalidEmail;
            else if (GetUser(username, false) != null)
                status = MembershipCreateStatus.DuplicateUserName;
            else if (GetUserNameByEmail(email) != null)
                status = MembershipCreateStatus.DuplicateEmail;
            else
            {
                var userId = providerUserKey == null ? Guid.NewGuid() : (Guid)providerUserKey;
                var now = DateTime.Now;
                using (var connection = _store.Open())
                using (var transaction = connection.BeginTransaction())
                {
                    _store.Command(connection, "INSERT INTO aspnet_Users (UserId, ApplicationId, UserName, LoweredUserName, LastActivityDate) " +
                                               "VALUES (@p0, @a, @p1, @p2, @p3)", userId, username, username.ToLowerInvariant(), now).ExecuteNonQuery();
                    _store.Command(connection, "INSERT INTO aspnet_Membership (UserId, Email, LoweredEmail, Password, IsApproved, CreateDate, " +
                                               "LastLoginDate, LastPasswordChangedDate, LastLockoutDate) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p5, @p5, @p6)",
                                   userId, email, email.ToLowerInvariant(), password, isApproved, now, new DateTime(1754, 1, 1)).ExecuteNonQuery();
                    transaction.Commit();
                }
                status = MembershipCreateStatus.Success;
                return GetUser(userId, false);
            }
            return null;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            return FindUser("u.LoweredUserName = @p0", (username ?? string.Empty).ToLowerInvariant(), userIsOnline);
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            return FindUser("u.UserId = @p0", providerUserKey, userIsOnline);
        }

        public override string GetUserNameByEmail(string email)
        {
            using (var connection = _store.Open())
            {
                return (string)_store.Command(connection, "SELECT u.UserName FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId " +
                                                          "WHERE u.ApplicationId = @a AND m.LoweredEmail = @p0", (email ?? string.Empty).ToLowerInvariant()).ExecuteScalar();
            }
        }

        public override string GetPassword(string username, string answer)
        {
            using (var connection = _store.Open())
            {
                var password = (string)_store.Command(connection, "SELECT m.Password FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId " +
                                                                  "WHERE u.ApplicationId = @a AND u.LoweredUserName = @p0", username.ToLowerInvariant()).ExecuteScalar();
                if (password == null)
                    throw new MembershipPasswordException("No such user: " + username);
                return password;
            }
        }

        /// <summary>
        /// True for an approved member who is not locked out and gives the right password; the
        /// fifth wrong password in a row locks the member out.
        /// </summary>
        public override bool ValidateUser(string username, string password)
        {
            using (var connection = _store.Open())
            {
                const string match = "FROM aspnet_Users u WHERE m.UserId = u.UserId AND u.ApplicationId = @a AND u.LoweredUserName = @p0 AND m.IsApproved AND NOT m.IsLockedOut";
                var ok = _store.Command(connection, "UPDATE aspnet_Membership m SET LastLoginDate = @p2, FailedPasswordAttemptCount = 0 " + match + " AND m.Password = @p1",
                                        (username ?? string.Empty).ToLowerInvariant(), password, DateTime.Now).ExecuteNonQuery() == 1;
                if (!ok)
                    _store.Command(connection, "UPDATE aspnet_Membership m SET FailedPasswordAttemptCount = FailedPasswordAttemptCount + 1, " +
                                               "IsLockedOut = FailedPasswordAttemptCount + 1 >= @p1, " +
                                               "LastLockoutDate = CASE WHEN FailedPasswordAttemptCount + 1 >= @p1 THEN @p2 ELSE LastLockoutDate END " + match,
                                   (username ?? string.Empty).ToLowerInvariant(), MaxInvalidPasswordAttempts, DateTime.Now).ExecuteNonQuery();
                return ok;
            }
        }

        private MembershipUser FindUser(string condition, object value, bool userIsOnline)
        {
            using (var connection = _store.Open())
            {
                if (userIsOnline)
                    _store.Command(connection, "UPDATE aspnet_Users u SET LastActivityDate = @p1 WHERE u.ApplicationId = @a AND " + condition, value, DateTime.Now).ExecuteNonQuery();
                using (var reader = _store.Command(connection, SelectUser + condition, value).ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new MembershipUser(Name, reader.GetString(1), reader.GetGuid(0), reader.IsDBNull(2) ? null : reader.GetString(2), null,
                        reader.IsDBNull(3) ? null : reader.GetString(3), reader.GetBoolean(4), reader.GetBoolean(5), reader.GetDateTime(6),
                        reader.GetDateTime(7), reader.GetDateTime(8), reader.GetDateTime(9), reader.GetDateTime(10));
                }
            }
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword) { throw new NotSupportedException(); }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
    }
}
