/*
 * Declares storage of a user's personal details, avatar bytes and email preferences, keyed by user
 * Guid.
 */
namespace Rentetia.Portal.Core.DataInterfaces
{
    using System;

    public interface ISecurityDao
    {
        /// <summary>
        /// dateOfBirth and postcode are typed nullable, matching PersonalInfo.FormattedDateOfBirth
        /// and FormattedPostcode.
        /// </summary>
        void CreatePersonalInfo(Guid userId , string firstName , string lastName , string nickName , 
            DateTime? dateOfBirth , string sex , string mobile , string phone ,string country , 
            string state , int? postcode , string comment, bool AcceptCommunityEmail , bool AcceptAdvertisingEmail);

        void SaveAvatar(Guid userId, byte[] avatar);

        aspnet_UserPersonalInfo GetPersonalInfo(Guid userid);
        aspnet_UserEmailPreference GetEmailPref(Guid userid);
    }
}
