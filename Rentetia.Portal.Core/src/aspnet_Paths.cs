namespace Rentetia.Portal.Core {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_Paths")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_Paths : EntityObject {
        
        #region Factory Method
        /// <summary>
        /// Create a new aspnet_Paths object.
        /// </summary>
        /// <param name="pathId">Initial value of the PathId property.</param>
        /// <param name="path">Initial value of the Path property.</param>
        /// <param name="loweredPath">Initial value of the LoweredPath property.</param>
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public static aspnet_Paths Createaspnet_Paths(System.Guid pathId, global::System.String path, global::System.String loweredPath) {
            aspnet_Paths aspnet_Paths = new aspnet_Paths();
            aspnet_Paths.PathId = pathId;
            aspnet_Paths.Path = path;
            aspnet_Paths.LoweredPath = loweredPath;
            return aspnet_Paths;
        }
        #endregion
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.Guid PathId {
            get {
                return _PathId;
            }
            set {
                this.ReportPropertyChanging("PathId");
                _PathId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PathId");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.Guid _PathId;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.String Path {
            get {
                return _Path;
            }
            set {
                this.ReportPropertyChanging("Path");
                _Path = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Path");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.String _Path;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.String LoweredPath {
            get {
                return _LoweredPath;
            }
            set {
                this.ReportPropertyChanging("LoweredPath");
                _LoweredPath = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("LoweredPath");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.String _LoweredPath;
        #endregion
        #region Navigation Properties
        
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK__aspnet_Pa__Appli__72C60C4A", "aspnet_Applications")]
        public aspnet_Applications aspnet_Applications {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Pa__Appli__72C60C4A", "aspnet_Applications").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Pa__Appli__72C60C4A", "aspnet_Applications").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public EntityReference<aspnet_Applications> aspnet_ApplicationsReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Pa__Appli__72C60C4A", "aspnet_Applications");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Pa__Appli__72C60C4A", "aspnet_Applications", value);
                }
            }
        }
        
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK__aspnet_Pe__PathI__787EE5A0", "aspnet_PersonalizationAllUsers")]
        public aspnet_PersonalizationAllUsers aspnet_PersonalizationAllUsers {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_PersonalizationAllUsers>("Rentetia.Portal.Core.FK__aspnet_Pe__PathI__787EE5A0", "aspnet_PersonalizationAllUsers").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_PersonalizationAllUsers>("Rentetia.Portal.Core.FK__aspnet_Pe__PathI__787EE5A0", "aspnet_PersonalizationAllUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public EntityReference<aspnet_PersonalizationAllUsers> aspnet_PersonalizationAllUsersReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_PersonalizationAllUsers>("Rentetia.Portal.Core.FK__aspnet_Pe__PathI__787EE5A0", "aspnet_PersonalizationAllUsers");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_PersonalizationAllUsers>("Rentetia.Portal.Core.FK__aspnet_Pe__PathI__787EE5A0", "aspnet_PersonalizationAllUsers", value);
                }
            }
        }
        
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK__aspnet_Pe__PathI__7C4F7684", "aspnet_PersonalizationPerUser")]
        public EntityCollection<aspnet_PersonalizationPerUser> aspnet_PersonalizationPerUser {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<aspnet_PersonalizationPerUser>("Rentetia.Portal.Core.FK__aspnet_Pe__PathI__7C4F7684", "aspnet_PersonalizationPerUser");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<aspnet_PersonalizationPerUser>("Rentetia.Portal.Core.FK__aspnet_Pe__PathI__7C4F7684", "aspnet_PersonalizationPerUser", value);
                }
            }
        }
        #endregion
    }
}
