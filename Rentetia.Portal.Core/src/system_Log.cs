/*
 * Maps a log entry to an Entity Framework entity: an integer key, the application it came from, an
 * optional message and stack trace, a creation time, and references to a category and a severity
 * entity. Each scalar setter wraps the assignment in ReportPropertyChanging and
 * ReportPropertyChanged, so the state manager sees both the old and the new value. The two
 * navigations read and write through the RelationshipManager, using the
 * FK_system_Log_system_LogCategory and FK_system_Log_system_LogSeverity relationships. Each
 * navigation has a plain entity property and a Reference property, and both work on one shared
 * EntityReference.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="system_Log")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class system_Log : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// An int key defaults to 0 until it is assigned. SetValidValue only passes value types
        /// through, so there is no null or range check. Once the entry is tracked, this key cannot
        /// be changed through the setter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int ID
        {
            get { return _ID; }
            set { ReportPropertyChanging("ID"); _ID = StructuralObject.SetValidValue(value); ReportPropertyChanged("ID"); }
        }
        private int _ID;

        /// <summary>
        /// ApplicationID is required: SetValidValue with false throws a ConstraintException on
        /// null, before the field is overwritten.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string ApplicationID
        {
            get { return _ApplicationID; }
            set { ReportPropertyChanging("ApplicationID"); _ApplicationID = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("ApplicationID"); }
        }
        private string _ApplicationID;

        /// <summary>
        /// Message and StackTrace pass true to SetValidValue, so an entry can be saved with either
        /// one left null.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Message
        {
            get { return _Message; }
            set { ReportPropertyChanging("Message"); _Message = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Message"); }
        }
        private string _Message;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string StackTrace
        {
            get { return _StackTrace; }
            set { ReportPropertyChanging("StackTrace"); _StackTrace = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("StackTrace"); }
        }
        private string _StackTrace;

        /// <summary>
        /// This property is not nullable, so an entry that is never given a time keeps
        /// DateTime.MinValue.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set { ReportPropertyChanging("DateCreated"); _DateCreated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateCreated"); }
        }
        private DateTime _DateCreated;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related category out of XML and SOAP output.
        /// DataMember still includes it in data-contract serialization, where IsReference on the
        /// classes preserves shared instances.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_system_Log_system_LogCategory", "system_LogCategory")]
        public system_LogCategory system_LogCategory
        {
            // Value is null when no category is loaded or related. Assigning null to Value removes
            // the relationship.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_LogCategory>("Rentetia.Portal.Core.FK_system_Log_system_LogCategory", "system_LogCategory").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_LogCategory>("Rentetia.Portal.Core.FK_system_Log_system_LogCategory", "system_LogCategory").Value = value; }
        }
        /// <summary>
        /// This property is hidden from designers. Its getter returns the same EntityReference the
        /// category property uses, so calling Load on it fetches the category into that property.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<system_LogCategory> system_LogCategoryReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_LogCategory>("Rentetia.Portal.Core.FK_system_Log_system_LogCategory", "system_LogCategory"); }
            // A null assignment is ignored. Any other value is handed to
            // InitializeRelatedReference, which joins a reference restored by a serializer to this
            // entity.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<system_LogCategory>("Rentetia.Portal.Core.FK_system_Log_system_LogCategory", "system_LogCategory", value); } }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_system_Log_system_LogSeverity", "system_LogSeverity")]
        public system_LogSeverity system_LogSeverity
        {
            // The relationship name here must match the one in the attribute and in the model, or
            // the RelationshipManager fails at run time. Assigning null to Value removes the
            // severity link.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_LogSeverity>("Rentetia.Portal.Core.FK_system_Log_system_LogSeverity", "system_LogSeverity").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_LogSeverity>("Rentetia.Portal.Core.FK_system_Log_system_LogSeverity", "system_LogSeverity").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<system_LogSeverity> system_LogSeverityReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_LogSeverity>("Rentetia.Portal.Core.FK_system_Log_system_LogSeverity", "system_LogSeverity"); }
            // As with the category, a null Reference assignment does nothing, so this setter
            // cannot clear the link.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<system_LogSeverity>("Rentetia.Portal.Core.FK_system_Log_system_LogSeverity", "system_LogSeverity", value); } }
        }

        #endregion
    }
}
