/*
 * Maps an account row as an Entity Framework entity and links it to roles, e-mail preferences and
 * profile details. Scalar setters follow the same report-changing, validate-and-store,
 * report-changed sequence used across these classes. The navigation properties reach related
 * entities through the RelationshipManager by relationship name and target role. The profile link
 * uses the same relationship name as aspnet_UserPersonalInfo.aspnet_Users, so the two properties
 * are opposite ends of one association, and an assignment on either side shows on the other.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_Users")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_Users : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This key is shared with aspnet_UserPersonalInfo.UserId and cannot be changed once the
        /// entity is tracked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid UserId
        {
            get { return _UserId; }
            set { ReportPropertyChanging("UserId"); _UserId = StructuralObject.SetValidValue(value); ReportPropertyChanged("UserId"); }
        }
        private Guid _UserId;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string UserName
        {
            get { return _UserName; }
            set { ReportPropertyChanging("UserName"); _UserName = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("UserName"); }
        }
        private string _UserName;

        /// <summary>
        /// This is stored independently of UserName and nothing here lowercases it, so callers keep
        /// the pair in step, for example "Admin" and "admin".
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string LoweredUserName
        {
            get { return _LoweredUserName; }
            set { ReportPropertyChanging("LoweredUserName"); _LoweredUserName = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("LoweredUserName"); }
        }
        private string _LoweredUserName;

        /// <summary>
        /// This is a required bool, and a new instance defaults to false.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAnonymous
        {
            get { return _IsAnonymous; }
            set { ReportPropertyChanging("IsAnonymous"); _IsAnonymous = StructuralObject.SetValidValue(value); ReportPropertyChanged("IsAnonymous"); }
        }
        private bool _IsAnonymous;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime LastActivityDate
        {
            get { return _LastActivityDate; }
            set { ReportPropertyChanging("LastActivityDate"); _LastActivityDate = StructuralObject.SetValidValue(value); ReportPropertyChanged("LastActivityDate"); }
        }
        private DateTime _LastActivityDate;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// This is a many-to-many link through aspnet_UsersInRoles. The getter returns the live
        /// EntityCollection, so Add and Remove on it change role membership when the context saves.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "aspnet_UsersInRoles", "aspnet_Roles")]
        public EntityCollection<aspnet_Roles> aspnet_Roles
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<aspnet_Roles>("Rentetia.Portal.Core.aspnet_UsersInRoles", "aspnet_Roles"); }
            // A null collection is ignored. A non-null one is attached with
            // InitializeRelatedCollection, as happens during deserialization.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<aspnet_Roles>("Rentetia.Portal.Core.aspnet_UsersInRoles", "aspnet_Roles", value); } }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_UserEmailPreference")]
        public aspnet_UserEmailPreference aspnet_UserEmailPreference
        {
            // This returns the single related e-mail preference. The role name
            // aspnet_UserEmailPreference selects the far end of the FK association.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_UserEmailPreference>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_UserEmailPreference").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_UserEmailPreference>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_UserEmailPreference").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<aspnet_UserEmailPreference> aspnet_UserEmailPreferenceReference
        {
            // This reference object is used for explicit Load() calls or for reading the
            // association's state. Browsable(false) hides it from designer property grids.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_UserEmailPreference>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_UserEmailPreference"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_UserEmailPreference>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_UserEmailPreference", value); } }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_UserPersonalInfo")]
        public aspnet_UserPersonalInfo aspnet_UserPersonalInfo
        {
            // This reads the profile through the association shared with
            // aspnet_UserPersonalInfo.aspnet_Users. aspnet_UserPersonalInfoReference loads it
            // explicitly when needed.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_UserPersonalInfo>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_UserPersonalInfo").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_UserPersonalInfo>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_UserPersonalInfo").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<aspnet_UserPersonalInfo> aspnet_UserPersonalInfoReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_UserPersonalInfo>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_UserPersonalInfo"); }
            // Null assignments are dropped, and only a non-null reference is initialized.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_UserPersonalInfo>("Rentetia.Portal.Core.FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_UserPersonalInfo", value); } }
        }

        #endregion
    }
}
