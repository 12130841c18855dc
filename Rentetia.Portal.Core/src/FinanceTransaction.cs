/*
 * Maps one finance transaction for the portal's object context: its date, amount, descriptive
 * text, two status flags, and who created or updated it and when. Scalar setters report each
 * change to the change tracker around the store so SaveChanges writes it. The account and category
 * are not columns here but links held by the relationship manager, declared in PORTAL_Entities.cs
 * as exactly one account and at most one category per transaction. Each link is reachable either
 * as the related entity or as its EntityReference.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="FinanceTransaction")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class FinanceTransaction : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid ID
        {
            get { return _ID; }
            // ID is the entity key; the context refuses a change to it once the entity is tracked
            // as unchanged or modified.
            set { ReportPropertyChanging("ID"); _ID = StructuralObject.SetValidValue(value); ReportPropertyChanged("ID"); }
        }
        private Guid _ID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime Date
        {
            get { return _Date; }
            set { ReportPropertyChanging("Date"); _Date = StructuralObject.SetValidValue(value); ReportPropertyChanged("Date"); }
        }
        private DateTime _Date;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Amount
        {
            get { return _Amount; }
            // Value-type setters pass the value through SetValidValue unchanged, so the amount is
            // kept exactly as given with no rounding here.
            set { ReportPropertyChanging("Amount"); _Amount = StructuralObject.SetValidValue(value); ReportPropertyChanged("Amount"); }
        }
        private decimal _Amount;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get { return _Description; }
            set { ReportPropertyChanging("Description"); _Description = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Description"); }
        }
        private string _Description;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Notes
        {
            get { return _Notes; }
            set { ReportPropertyChanging("Notes"); _Notes = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Notes"); }
        }
        private string _Notes;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public bool Reconciled
        {
            get { return _Reconciled; }
            // Reconciled and Suspect are separate non-nullable flags that start false on a new
            // object; nothing in this class ties one to the other.
            set { ReportPropertyChanging("Reconciled"); _Reconciled = StructuralObject.SetValidValue(value); ReportPropertyChanged("Reconciled"); }
        }
        private bool _Reconciled;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public bool Suspect
        {
            get { return _Suspect; }
            set { ReportPropertyChanging("Suspect"); _Suspect = StructuralObject.SetValidValue(value); ReportPropertyChanged("Suspect"); }
        }
        private bool _Suspect;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string UserCreated
        {
            get { return _UserCreated; }
            // UserCreated and UserUpdated accept null, and nothing in this class fills either in.
            set { ReportPropertyChanging("UserCreated"); _UserCreated = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("UserCreated"); }
        }
        private string _UserCreated;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string UserUpdated
        {
            get { return _UserUpdated; }
            set { ReportPropertyChanging("UserUpdated"); _UserUpdated = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("UserUpdated"); }
        }
        private string _UserUpdated;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            // An unset DateCreated holds DateTime.MinValue, unlike DateUpdated, which stays null
            // until assigned.
            set { ReportPropertyChanging("DateCreated"); _DateCreated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateCreated"); }
        }
        private DateTime _DateCreated;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public DateTime? DateUpdated
        {
            get { return _DateUpdated; }
            set { ReportPropertyChanging("DateUpdated"); _DateUpdated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateUpdated"); }
        }
        private DateTime? _DateUpdated;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The getter looks up the reference by relationship name and role, which must match the
        /// declaration in PORTAL_Entities.cs, and returns its Value. That Value is null when no
        /// account is attached or loaded; with the context's lazy loading on, reading it on a
        /// tracked transaction can load the account first.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_FinanceTransaction_FinanceAccount", "FinanceAccount")]
        public FinanceAccount FinanceAccount
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FinanceAccount>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceAccount", "FinanceAccount").Value; }
            // Assigning null removes the link, and because the relationship requires one account,
            // SaveChanges then fails unless another account is set.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FinanceAccount>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceAccount", "FinanceAccount").Value = value; }
        }
        /// <summary>
        /// The EntityReference gives access to Load, IsLoaded and EntityKey, so the account can be
        /// linked by key without fetching it.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<FinanceAccount> FinanceAccountReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FinanceAccount>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceAccount", "FinanceAccount"); }
            // A null assignment is ignored; a non-null one is attached through
            // InitializeRelatedReference, which is how a DataContract deserializer restores the
            // reference.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<FinanceAccount>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceAccount", "FinanceAccount", value); } }
        }

        /// <summary>
        /// Works like the account link, but the relationship allows zero or one category, so null
        /// is valid both when read and when saved.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_FinanceTransaction_FinanceCategory", "FinanceCategory")]
        public FinanceCategory FinanceCategory
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FinanceCategory>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceCategory", "FinanceCategory").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FinanceCategory>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceCategory", "FinanceCategory").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<FinanceCategory> FinanceCategoryReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<FinanceCategory>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceCategory", "FinanceCategory"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<FinanceCategory>("Rentetia.Portal.Core.FK_FinanceTransaction_FinanceCategory", "FinanceCategory", value); } }
        }

        #endregion
    }
}
