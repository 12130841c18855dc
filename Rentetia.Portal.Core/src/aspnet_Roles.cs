/*
 * Maps one row of the aspnet_Roles entity set onto an Entity Framework EntityObject. Scalar values
 * live in private fields, and relationships live in the base class's RelationshipManager. Each
 * scalar setter wraps its write in ReportPropertyChanging and ReportPropertyChanged so an attached
 * ObjectContext can track the edit. It passes the value through SetValidValue, which enforces the
 * nullability the property's attribute declares. The navigation properties keep no state of their
 * own: each call looks up the association by its qualified name and role, so those strings must
 * match the model.
 */
namespace Rentetia.Portal.Core
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_Roles")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class aspnet_Roles : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public static aspnet_Roles Createaspnet_Roles(global::System.Guid roleId, global::System.String roleName, global::System.String loweredRoleName)
        {
            // Values go through the property setters rather than the fields, so the null check on
            // RoleName and LoweredRoleName runs here and a null for either throws before anything
            // is returned. Description stays null and no application or users are linked.
            aspnet_Roles aspnet_Roles = new aspnet_Roles();
            aspnet_Roles.RoleId = roleId;
            aspnet_Roles.RoleName = roleName;
            aspnet_Roles.LoweredRoleName = loweredRoleName;
            return aspnet_Roles;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.Guid RoleId
        {
            get
            {
                return _RoleId;
            }
            set
            {
                // Changing is reported before the field is written and Changed after it, so change
                // tracking can record the original key. RoleId is the entity key: the object
                // context rejects key changes on tracked entities, so the same value is no change.
                if (this._RoleId != value)
                {
                    this.ReportPropertyChanging("RoleId");
                    this._RoleId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RoleId");
                }
            }
        }
        /// <summary>
        /// Holds Guid.Empty until RoleId is assigned, so an object built with new rather than
        /// Createaspnet_Roles has an empty key.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.Guid _RoleId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.String RoleName
        {
            get
            {
                return _RoleName;
            }
            set
            {
                // Unlike RoleId there is no equality check, so Changing and Changed are raised on
                // every assignment, even when the new string equals the current one.
                this.ReportPropertyChanging("RoleName");
                // The false argument marks the value as non-nullable: null throws a
                // ConstraintException and the field keeps its old value, though
                // ReportPropertyChanging has already been raised.
                this._RoleName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("RoleName");
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.String _RoleName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.String LoweredRoleName
        {
            get
            {
                return _LoweredRoleName;
            }
            set
            {
                // Nothing in this class derives this value from RoleName, so changing RoleName
                // leaves it as it was unless the caller assigns it too.
                this.ReportPropertyChanging("LoweredRoleName");
                // Same non-nullable check as RoleName: null is rejected with an exception.
                this._LoweredRoleName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("LoweredRoleName");
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.String _LoweredRoleName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                // true permits null, matching the nullable scalar attribute on Description, so
                // null is stored as is.
                this._Description = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        /// <summary>
        /// Stays null until assigned, including on objects made by Createaspnet_Roles.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private global::System.String _Description;

        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK__aspnet_Ro__Appli__5FB337D6", "aspnet_Applications")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public aspnet_Applications aspnet_Applications
        {
            get
            {
                // Looks the reference up through the RelationshipManager on each read instead of
                // caching it; Value is null when the reference holds no related application.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Ro__Appli__5FB337D6", "aspnet_Applications").Value;
            }
            // Assigning Value replaces the related application, and assigning null removes the
            // relationship.
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Ro__Appli__5FB337D6", "aspnet_Applications").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<aspnet_Applications> aspnet_ApplicationsReference
        {
            get
            {
                // Exposes the EntityReference itself, giving callers Load, IsLoaded and EntityKey,
                // which the aspnet_Applications property hides behind Value.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Ro__Appli__5FB337D6", "aspnet_Applications");
            }
            set
            {
                // A null assignment is ignored and the current reference stays. A non-null one
                // goes to InitializeRelatedReference, which attaches a reference rebuilt by the
                // data-contract serializer to this object.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_Applications>("Rentetia.Portal.Core.FK__aspnet_Ro__Appli__5FB337D6", "aspnet_Applications", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "aspnet_UsersInRoles", "aspnet_Users")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<aspnet_Users> aspnet_Users
        {
            // XmlIgnore and SoapIgnore stop the XML and SOAP serializers from following this
            // relationship, while DataMember keeps it for the data-contract serializer, whose
            // IsReference setting on the class writes a role reached again through its users only
            // once.
            get
            {
                // Returns the live collection for the aspnet_UsersInRoles association, so Add and
                // Remove on it change which users the role is related to.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<aspnet_Users>("Rentetia.Portal.Core.aspnet_UsersInRoles", "aspnet_Users");
            }
            set
            {
                // As with the application reference, null is skipped and only a non-null
                // collection is passed on for initialization, so this setter cannot be used to
                // empty the relationship.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<aspnet_Users>("Rentetia.Portal.Core.aspnet_UsersInRoles", "aspnet_Users", value);
                }
            }
        }
        #endregion
    }
    
    #endregion
    
}
