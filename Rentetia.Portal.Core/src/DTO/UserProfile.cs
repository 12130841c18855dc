/*
 * Defines profile data exchanged as data contracts: personal details, kept mostly as text, and two
 * mail opt-in flags that default to false. Date of birth and postcode arrive as strings and become
 * typed values only on demand, through read-only properties that give null instead of throwing
 * when the text cannot be parsed.
 */
namespace Rentetia.Portal.Core.DTO
{
    using System;
    using System.Runtime.Serialization;
    using System.Web;
    using System.Web.Security;
    using Rentetia.Portal.Core;


    #region PersonalInfo

    [Serializable]
    [DataContract(Namespace = @"http://www.profile-service.example/", Name = @"PersonalInfo")]
    public class PersonalInfo
    {
        #region Properties

        /// <summary>
        /// Parses DateOfBirth with DateTime.Parse under the current culture; null, empty or
        /// whitespace-only text gives null, and any text the parse rejects is caught and also gives
        /// null.
        /// </summary>
        public DateTime? FormattedDateOfBirth
        {
            get
            {
                if (this.DateOfBirth != null
                    && this.DateOfBirth.Trim() != string.Empty)
                {
                    try
                    {
                        return DateTime.Parse(this.DateOfBirth);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same pattern for Postcode with Int32.Parse: "2000" gives 2000, while "NSW 2000" or a
        /// value beyond the Int32 range throws inside the try and yields null.
        /// </summary>
        public Int32? FormattedPostcode
        {
            get
            {
                if (this.Postcode != null
                    && this.Postcode.Trim() != string.Empty)
                {
                    try
                    {
                        return Int32.Parse(this.Postcode);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region Fields

        [DataMember(IsRequired = false, Name = "Nickname")]
        public string Nickname = string.Empty;

        /// <summary>
        /// Starts as null while the other text fields start empty; FormattedDateOfBirth treats both
        /// alike.
        /// </summary>
        [DataMember(IsRequired = false, Name = "DateOfBirth")]
        public string DateOfBirth = null;

        [DataMember(IsRequired = false, Name = "Sex")]
        public string Sex = string.Empty;

        [DataMember(IsRequired = false, Name = "Mobile")]
        public string Mobile = string.Empty;

        [DataMember(IsRequired = false, Name = "AvatarUrl")]
        public string AvatarUrl = string.Empty;

        [DataMember(IsRequired = false, Name = "Phone")]
        public string Phone = string.Empty;

        /// <summary>
        /// Held as text so any input survives the contract; with its empty default,
        /// FormattedPostcode is null until a value is set.
        /// </summary>
        [DataMember(IsRequired = false, Name = "Postcode")]
        public string Postcode = string.Empty;

        [DataMember(IsRequired = false, Name = "State")]
        public string State = string.Empty;

        [DataMember(IsRequired = false, Name = "Country")]
        public string Country = string.Empty;

        [DataMember(IsRequired = false, Name = "Comment")]
        public string Comment = string.Empty;
        #endregion        
    }
    #endregion

    #region MailSettings
    [Serializable]
    [DataContract(Namespace = @"http://www.profile-service.example/", Name = @"MailSettings")]
    public class MailSettings
    {
        [DataMember(IsRequired = false, Name = "AcceptAdvertisingEmail")]
        public bool AcceptAdvertisingEmail = false;

        [DataMember(IsRequired = false, Name = "AcceptCommunityEmail")]
        public bool AcceptCommunityEmail = false;
    }
    #endregion
}
