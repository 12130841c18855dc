/*
 * Data contracts that serialize a user record under fixed member names. User groups optional
 * sections, and BasicInfo holds identity and login strings.
 */
using System;
using System.Runtime.Serialization;

namespace Rentetia.Portal.Core.DTO
{
    /// <summary>
    /// The sections start null and IsRequired is false, so any section may be absent on the wire
    /// and readers must null-check each one.
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/", Name = "User"), Serializable]
    public class User
    {
        [DataMember(IsRequired = false, Name = "basicInfo")] 
        public BasicInfo basicInfo = null;

        [DataMember(IsRequired = false, Name = "personalInfo")] 
        public PersonalInfo personalInfo = null;

        [DataMember(IsRequired = false, Name = "mailSettings")] 
        public MailSettings mailSettings = null;
    }

    /// <summary>
    /// DataContractSerializer does not run field initializers when deserializing, so a member
    /// missing from the input stays null rather than String.Empty.
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/", Name = "BasicInfo"), Serializable]
    public class BasicInfo
    {
        [DataMember(IsRequired = false, Name = "Id")] 
        public String Id = String.Empty;

        [DataMember(IsRequired = false, Name = "Username")] 
        public String Username = String.Empty;

        [DataMember(IsRequired = false, Name = "Firstname")] 
        public String Firstname = String.Empty;

        [DataMember(IsRequired = false, Name = "Lastname")] 
        public String Lastname = String.Empty;

        [DataMember(IsRequired = false, Name = "Email")] 
        public String Email = String.Empty;

        [DataMember(IsRequired = false, Name = "Password")]
        public String Password = String.Empty;
    }
}
