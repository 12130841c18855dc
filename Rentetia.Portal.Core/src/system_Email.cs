/*
 * Records an outgoing e-mail as an Entity Framework entity: the sender, recipient lists, subject,
 * body and format, along with an error message, an attempt counter and audit dates. A single
 * reference to system_EmailStatus holds its status through the FK_system_Email_system_EmailStatus
 * association. As in the other entities, setters report the change before and after storing it.
 * Among the strings, only From and ApplicationID are required, so this class accepts a record with
 * no To address.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="system_Email")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class system_Email : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int ID
        {
            get { return _ID; }
            set { ReportPropertyChanging("ID"); _ID = StructuralObject.SetValidValue(value); ReportPropertyChanged("ID"); }
        }
        private int _ID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string ApplicationID
        {
            get { return _ApplicationID; }
            set { ReportPropertyChanging("ApplicationID"); _ApplicationID = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("ApplicationID"); }
        }
        private string _ApplicationID;

        /// <summary>
        /// The sender is required: SetValidValue throws on null, so every record carries a sender.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string From
        {
            get { return _From; }
            set { ReportPropertyChanging("From"); _From = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("From"); }
        }
        private string _From;

        /// <summary>
        /// To, CC and BCC are each a single nullable string. Nothing here splits or validates
        /// addresses, so the list format is left to the code that builds and sends the message.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string To
        {
            get { return _To; }
            set { ReportPropertyChanging("To"); _To = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("To"); }
        }
        private string _To;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string CC
        {
            get { return _CC; }
            set { ReportPropertyChanging("CC"); _CC = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("CC"); }
        }
        private string _CC;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string BCC
        {
            get { return _BCC; }
            set { ReportPropertyChanging("BCC"); _BCC = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("BCC"); }
        }
        private string _BCC;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Subject
        {
            get { return _Subject; }
            set { ReportPropertyChanging("Subject"); _Subject = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Subject"); }
        }
        private string _Subject;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Body
        {
            get { return _Body; }
            set { ReportPropertyChanging("Body"); _Body = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Body"); }
        }
        private string _Body;

        /// <summary>
        /// When true, this flags Body as HTML; it is false on a new instance.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsHtml
        {
            get { return _IsHtml; }
            set { ReportPropertyChanging("IsHtml"); _IsHtml = StructuralObject.SetValidValue(value); ReportPropertyChanged("IsHtml"); }
        }
        private bool _IsHtml;

        /// <summary>
        /// This is nullable, so assigning null clears an earlier error text.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { ReportPropertyChanging("ErrorMessage"); _ErrorMessage = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("ErrorMessage"); }
        }
        private string _ErrorMessage;

        /// <summary>
        /// This is a plain int with no bounds check. A new record starts at 0, and nothing in this
        /// class increments it.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int AttemptNo
        {
            get { return _AttemptNo; }
            set { ReportPropertyChanging("AttemptNo"); _AttemptNo = StructuralObject.SetValidValue(value); ReportPropertyChanged("AttemptNo"); }
        }
        private int _AttemptNo;

        /// <summary>
        /// The required dates start at default(DateTime) on a new instance, and this class does not
        /// stamp them.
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
        /// The status is a related entity rather than a column on this class, and its key is held
        /// by the association. Change the status by assigning a system_EmailStatus instance here or
        /// through system_EmailStatusReference.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_system_Email_system_EmailStatus", "system_EmailStatus")]
        public system_EmailStatus system_EmailStatus
        {
            // This returns the related status through the relationship manager. If the status has
            // not been loaded, system_EmailStatusReference.Load() fetches it.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_EmailStatus>("Rentetia.Portal.Core.FK_system_Email_system_EmailStatus", "system_EmailStatus").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_EmailStatus>("Rentetia.Portal.Core.FK_system_Email_system_EmailStatus", "system_EmailStatus").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<system_EmailStatus> system_EmailStatusReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<system_EmailStatus>("Rentetia.Portal.Core.FK_system_Email_system_EmailStatus", "system_EmailStatus"); }
            // Null values are skipped. A non-null reference is attached with
            // InitializeRelatedReference, as happens during deserialization.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<system_EmailStatus>("Rentetia.Portal.Core.FK_system_Email_system_EmailStatus", "system_EmailStatus", value); } }
        }

        #endregion
    }
}
