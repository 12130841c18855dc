/*
 * Reads and writes a user's personal info and email preferences through Context, and each method
 * calls RenewContext before touching it. The read methods return the first matching row, or null
 * when there is none. The write methods load the aspnet_Users row with both related rows included,
 * change those entities in memory, and commit everything with one SaveChanges call.
 */
using System;
using System.Linq;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;

namespace Rentetia.Portal.Data.SqlServer
{
    public class SecurityDao : BaseDao, ISecurityDao
    {
        public SecurityDao()
        {

        }

        public SecurityDao(string connectionString)
            : base(connectionString)
        {

        }

        public aspnet_UserEmailPreference GetEmailPref(Guid userid)
        {
            RenewContext();

            return Context.aspnet_UserEmailPreference.FirstOrDefault(p => p.UserId == userid);
        }

        public aspnet_UserPersonalInfo GetPersonalInfo(Guid userid)
        {
            RenewContext();
            var found = Context.aspnet_UserPersonalInfo.Where(q => q.UserId == userid);
            return found.FirstOrDefault();
        }

        public void SaveAvatar(Guid userId, byte[] avatar)
        {
            RenewContext();
            // Both related rows are included so that the null checks below show whether each row
            // exists in the database, not merely whether the reference was loaded.
            var user = Context.aspnet_Users.Include("aspnet_UserPersonalInfo").Include("aspnet_UserEmailPreference").FirstOrDefault(u => u.UserId == userId);
            // SaveAvatar never creates the personal info row, so a user without one keeps no
            // avatar and nothing is saved; CreatePersonalInfo has to run first for the avatar to
            // be stored.
            if (user.aspnet_UserPersonalInfo != null)
            {
                user.aspnet_UserPersonalInfo.Avatar = avatar;
                user.aspnet_UserPersonalInfo.DateUpdated = DateTime.Now;
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Works as an upsert: a missing personal info or email preference row is created, and an
        /// existing one is overwritten. All of these changes, including the user's
        /// LastActivityDate, are committed together by the single SaveChanges call at the end.
        /// </summary>
        public void CreatePersonalInfo(Guid userId, string firstName, string lastName, string nickName, DateTime? dateOfBirth,
            string sex, string mobile, string phone, string country, string state, int? postcode, string comment,
            bool acceptCommunityEmail, bool acceptAdvertisingEmail)
        {
            RenewContext();
            var user = Context.aspnet_Users.Include("aspnet_UserPersonalInfo").Include("aspnet_UserEmailPreference").FirstOrDefault(u => u.UserId == userId);
            if (user.aspnet_UserPersonalInfo == null)
            {
                user.aspnet_UserPersonalInfo = new aspnet_UserPersonalInfo()
                {
                    UserId = userId,
                    DateCreated = DateTime.Now,
                    DateUpdated = DateTime.Now,
                    Firstname = firstName,
                    Lastname = lastName,
                    Nickname = nickName,
                    DateOfBirth = dateOfBirth,
                    Sex = sex,
                    Mobile = mobile,
                    Phone = phone,
                    Country = country,
                    State = state,
                    Postcode = postcode,
                    Comment = comment
                };
            }
            else
            {
                // Every field is overwritten, so a null argument clears the stored value instead
                // of keeping the old one.
                user.aspnet_UserPersonalInfo.DateUpdated = DateTime.Now;
                user.aspnet_UserPersonalInfo.Firstname = firstName;
                user.aspnet_UserPersonalInfo.Lastname = lastName;
                user.aspnet_UserPersonalInfo.Nickname = nickName;
                user.aspnet_UserPersonalInfo.DateOfBirth = dateOfBirth;
                user.aspnet_UserPersonalInfo.Sex = sex;
                user.aspnet_UserPersonalInfo.Mobile = mobile;
                user.aspnet_UserPersonalInfo.Phone = phone;
                user.aspnet_UserPersonalInfo.Country = country;
                user.aspnet_UserPersonalInfo.State = state;
                user.aspnet_UserPersonalInfo.Postcode = postcode;
                user.aspnet_UserPersonalInfo.Comment = comment;
            }
            if (user.aspnet_UserEmailPreference == null)
            {
                // No UserId is set on the new preference row; it is linked to the user through
                // this navigation property.
                user.aspnet_UserEmailPreference = new aspnet_UserEmailPreference()
                {
                    AcceptCommunityEmail = acceptCommunityEmail,
                    AcceptAdvertisingEmail = acceptAdvertisingEmail,
                    DateCreated = DateTime.Now,
                    DateUpdated = DateTime.Now
                };
            }
            else
            {
                user.aspnet_UserEmailPreference.DateUpdated = DateTime.Now;
                user.aspnet_UserEmailPreference.AcceptAdvertisingEmail = acceptAdvertisingEmail;
                user.aspnet_UserEmailPreference.AcceptCommunityEmail = acceptCommunityEmail;
            }
            // Any save of the profile counts as activity by the user.
            user.LastActivityDate = DateTime.Now;

            user.aspnet_UserPersonalInfo.DateUpdated = DateTime.Now;

            Context.SaveChanges();
        }
    }
}
