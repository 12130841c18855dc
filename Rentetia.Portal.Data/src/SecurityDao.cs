/*
 * Reads and writes a user's personal-info and email-preference records, looked up by the user's
 * Guid. Every method calls RenewContext before it touches Context. CreatePersonalInfo loads the
 * user with both related records, inserts or updates each one, and commits them in a single
 * SaveChanges call. SaveAvatar only changes a personal-info record that already exists.
 */
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using System;
using System.Linq;

namespace Rentetia.Portal.Data
{
    public class SecurityDao : BaseDao, ISecurityDao
    {
        public SecurityDao() { }
        /// <summary>
        /// The connection string is passed on to BaseDao; the parameterless constructor leaves
        /// BaseDao's own setup.
        /// </summary>
        public SecurityDao(string connectionString) : base(connectionString) { }

        /// <summary>
        /// Returns null when the user has no email-preference row, because FirstOrDefault yields
        /// the default value when nothing matches.
        /// </summary>
        public aspnet_UserEmailPreference GetEmailPref(Guid userid)
        {
            RenewContext();
            return Context.aspnet_UserEmailPreference.FirstOrDefault(p => p.UserId == userid);
        }

        public aspnet_UserPersonalInfo GetPersonalInfo(Guid userid)
        {
            RenewContext();
            // The query is deferred and only runs at FirstOrDefault below, which returns null when
            // the user has no row.
            var personalInfo = from q in Context.aspnet_UserPersonalInfo where q.UserId == userid select q;
            return personalInfo.FirstOrDefault();
        }

        public void SaveAvatar(Guid userId, byte[] avatar)
        {
            RenewContext();

            // Include loads the related records together with the user, so the null check below
            // shows whether a personal-info row exists.
            var user = Context.aspnet_Users.Include("aspnet_UserPersonalInfo").Include("aspnet_UserEmailPreference")
                .FirstOrDefault(u => u.UserId == userId);

            // When there is no personal-info row, none is created and nothing is saved, so the
            // avatar is dropped.
            if (user.aspnet_UserPersonalInfo != null)
            {
                user.aspnet_UserPersonalInfo.Avatar = avatar;
                user.aspnet_UserPersonalInfo.DateUpdated = DateTime.Now;
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Acts as an upsert: a missing record is created, and an existing one has every field
        /// overwritten, so null arguments clear stored values.
        /// </summary>
        public void CreatePersonalInfo(Guid userId, string firstName, string lastName, string nickName, DateTime? dateOfBirth, string sex, string mobile, string phone,
            string country, string state, int? postcode, string comment, bool acceptCommunityEmail, bool acceptAdvertisingEmail)
        {
            RenewContext();

            var user = Context.aspnet_Users.Include("aspnet_UserPersonalInfo").Include("aspnet_UserEmailPreference")
                .FirstOrDefault(u => u.UserId == userId);

            if (user.aspnet_UserPersonalInfo == null)
            {
                user.aspnet_UserPersonalInfo = new aspnet_UserPersonalInfo { UserId = userId, DateCreated = DateTime.Now, DateUpdated = DateTime.Now,
                    Firstname = firstName, Lastname = lastName, Nickname = nickName, DateOfBirth = dateOfBirth, Sex = sex, Mobile = mobile, Phone = phone,
                    Country = country, State = state, Postcode = postcode, Comment = comment};
            }
            else
            {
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
                // The new preference is attached through the user's navigation property and is
                // saved together with the user.
                user.aspnet_UserEmailPreference = new aspnet_UserEmailPreference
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

            // These stamps run after both branches, so a freshly created personal-info record also
            // gets DateUpdated set again at this point.
            user.LastActivityDate = DateTime.Now;
            user.aspnet_UserPersonalInfo.DateUpdated = DateTime.Now;
            
            // One call persists the user row and both related records together.
            Context.SaveChanges();
        }

    }
}
