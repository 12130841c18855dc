/*
 * Stores a user's profile details as an Entity Framework entity that shares its key with
 * aspnet_Users. UserId is the key here, and the entity is one end of the
 * FK_aspnet_UserPersonalInfo_aspnet_Users association. Nearly every profile column is nullable,
 * while the two audit dates are required values. Scalar setters wrap the assignment in
 * ReportPropertyChanging and ReportPropertyChanged so the change tracker records original and
 * current values. The navigation pair at the end reads and writes the user through the
 * RelationshipManager.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_UserPersonalInfo")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_UserPersonalInfo : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This is both the key and the link to the owning user. Set it to the user's UserId before
        /// attaching, because the context refuses key changes afterwards.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid UserId
        {
            get { return _UserId; }
            set { ReportPropertyChanging("UserId"); _UserId = StructuralObject.SetValidValue(value); ReportPropertyChanged("UserId"); }
        }
        private Guid _UserId;

        /// <summary>
        /// From here on, the nullable text columns pass true to SetValidValue, so assigning null
        /// clears the value instead of throwing.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Firstname
        {
            get { return _Firstname; }
            set { ReportPropertyChanging("Firstname"); _Firstname = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Firstname"); }
        }
        private string _Firstname;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Lastname
        {
            get { return _Lastname; }
            set { ReportPropertyChanging("Lastname"); _Lastname = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Lastname"); }
        }
        private string _Lastname;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Nickname
        {
            get { return _Nickname; }
            set { ReportPropertyChanging("Nickname"); _Nickname = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Nickname"); }
        }
        private string _Nickname;

        /// <summary>
        /// The nullable DateTime accepts null. No range check is made here, so any date is stored
        /// exactly as given.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public DateTime? DateOfBirth
        {
            get { return _DateOfBirth; }
            set { ReportPropertyChanging("DateOfBirth"); _DateOfBirth = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateOfBirth"); }
        }
        private DateTime? _DateOfBirth;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Sex
        {
            get { return _Sex; }
            set { ReportPropertyChanging("Sex"); _Sex = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Sex"); }
        }
        private string _Sex;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Mobile
        {
            get { return _Mobile; }
            set { ReportPropertyChanging("Mobile"); _Mobile = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Mobile"); }
        }
        private string _Mobile;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Phone
        {
            get { return _Phone; }
            set { ReportPropertyChanging("Phone"); _Phone = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Phone"); }
        }
        private string _Phone;

        /// <summary>
        /// Country and State are free text with no declared association to aspnet_Country or
        /// aspnet_State. Any match to those tables' string keys is left to the caller.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Country
        {
            get { return _Country; }
            set { ReportPropertyChanging("Country"); _Country = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Country"); }
        }
        private string _Country;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string State
        {
            get { return _State; }
            set { ReportPropertyChanging("State"); _State = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("State"); }
        }
        private string _State;

        /// <summary>
        /// The value is stored as int?, so only numeric postcodes fit: a value such as 3000
        /// round-trips, but a code containing letters cannot be held.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public int? Postcode
        {
            get { return _Postcode; }
            set { ReportPropertyChanging("Postcode"); _Postcode = StructuralObject.SetValidValue(value); ReportPropertyChanged("Postcode"); }
        }
        private int? _Postcode;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Comment
        {
            get { return _Comment; }
            set { ReportPropertyChanging("Comment"); _Comment = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Comment"); }
        }
        private string _Comment;

        /// <summary>
        /// This is a nullable image blob, so unlike the personalization blobs it accepts null.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] Avatar
        {
            get { return _Avatar; }
            set { ReportPropertyChanging("Avatar"); _Avatar = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Avatar"); }
        }
        private byte[] _Avatar;

        /// <summary>
        /// The audit dates are not nullable, so a new instance starts at default(DateTime). Nothing
        /// in this class stamps them; callers set them on insert and update.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set { ReportPropertyChanging("DateCreated"); _DateCreated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateCreated"); }
        }
        private DateTime _DateCreated;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime DateUpdated
        {
            get { return _DateUpdated; }
            set { ReportPropertyChanging("DateUpdated"); _DateUpdated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateUpdated"); }
        }
        private DateTime _DateUpdated;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the user out of XML and SOAP output, while DataMember
        /// still lets DataContractSerializer include it. IsReference=true on both classes lets the
        /// cycle back to this record be written once.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_Users")]
        public aspnet_Users aspnet_Users
        {
            // Value reads the related user through the reference. aspnet_UsersReference.Load()
            // fetches the user explicitly when it has not been loaded.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_Users").Value; }
            // Assignment goes through the same reference, so the relationship manager also updates
            // the user's aspnet_UserPersonalInfo end of the association.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_Users").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<aspnet_Users> aspnet_UsersReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_Users"); }
            // A null value is ignored and the current reference stays in place. A non-null one is
            // attached with InitializeRelatedReference, as happens during deserialization.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_Users", value); } }
        }

        #endregion
    }
}
