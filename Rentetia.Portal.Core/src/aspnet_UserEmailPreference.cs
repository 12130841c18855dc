namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_UserEmailPreference")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_UserEmailPreference : EntityObject
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public static aspnet_UserEmailPreference Createaspnet_UserEmailPreference(global::System.Guid userId, global::System.Boolean acceptCommunityEmail, global::System.Boolean acceptAdvertisingEmail, global::System.DateTime dateCreated, global::System.DateTime dateUpdated)
        {
            aspnet_UserEmailPreference aspnet_UserEmailPreference = new aspnet_UserEmailPreference();
            aspnet_UserEmailPreference.UserId = userId;
            aspnet_UserEmailPreference.AcceptCommunityEmail = acceptCommunityEmail;
            aspnet_UserEmailPreference.AcceptAdvertisingEmail = acceptAdvertisingEmail;
            aspnet_UserEmailPreference.DateCreated = dateCreated;
            aspnet_UserEmailPreference.DateUpdated = dateUpdated;
            return aspnet_UserEmailPreference;
        }
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.Guid UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                this.ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UserId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.Guid _UserId;
    
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.Boolean AcceptCommunityEmail
        {
            get
            {
                return _AcceptCommunityEmail;
            }
            set
            {
                this.ReportPropertyChanging("AcceptCommunityEmail");
                _AcceptCommunityEmail = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AcceptCommunityEmail");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.Boolean _AcceptCommunityEmail;
    
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.Boolean AcceptAdvertisingEmail
        {
            get
            {
                return _AcceptAdvertisingEmail;
            }
            set
            {
                this.ReportPropertyChanging("AcceptAdvertisingEmail");
                _AcceptAdvertisingEmail = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AcceptAdvertisingEmail");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.Boolean _AcceptAdvertisingEmail;
    
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                this.ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DateCreated");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.DateTime _DateCreated;
    
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.DateTime DateUpdated
        {
            get
            {
                return _DateUpdated;
            }
            set
            {
                this.ReportPropertyChanging("DateUpdated");
                _DateUpdated = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DateUpdated");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.DateTime _DateUpdated;

        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_Users")]
        public aspnet_Users aspnet_Users
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_Users").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_Users").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public EntityReference<aspnet_Users> aspnet_UsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_Users");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_Users>("Rentetia.Portal.Core.FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_Users", value);
                }
            }
        }

        #endregion

    }
}
