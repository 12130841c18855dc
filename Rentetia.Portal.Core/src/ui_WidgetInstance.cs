/*
 * Maps a widget placed on a page to an Entity Framework entity with a Guid key, a column and order
 * position, an expanded flag, an optional title and state, a version and audit fields. It links to
 * two other entities through the RelationshipManager: the ui_Widget it is built from and the
 * ui_Page that holds it. Setters report changes before and after assigning, so the state manager
 * can track original values. Each navigation has a plain property and a Reference property, and
 * both share one EntityReference.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="ui_WidgetInstance")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ui_WidgetInstance : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This key is spelled Id, unlike the ID used elsewhere. The strings passed to
        /// ReportPropertyChanging and ReportPropertyChanged must match this property name exactly.
        /// The value stays Guid.Empty until set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid Id
        {
            get { return _Id; }
            set { ReportPropertyChanging("Id"); _Id = StructuralObject.SetValidValue(value); ReportPropertyChanged("Id"); }
        }
        private Guid _Id;

        /// <summary>
        /// ColumnNo and OrderNo are plain ints with no range check; both default to 0. Nothing in
        /// this class keeps positions unique within a page.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int ColumnNo
        {
            get { return _ColumnNo; }
            set { ReportPropertyChanging("ColumnNo"); _ColumnNo = StructuralObject.SetValidValue(value); ReportPropertyChanged("ColumnNo"); }
        }
        private int _ColumnNo;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int OrderNo
        {
            get { return _OrderNo; }
            set { ReportPropertyChanging("OrderNo"); _OrderNo = StructuralObject.SetValidValue(value); ReportPropertyChanged("OrderNo"); }
        }
        private int _OrderNo;

        /// <summary>
        /// Expanded defaults to false for a new instance.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public bool Expanded
        {
            get { return _Expanded; }
            set { ReportPropertyChanging("Expanded"); _Expanded = StructuralObject.SetValidValue(value); ReportPropertyChanged("Expanded"); }
        }
        private bool _Expanded;

        /// <summary>
        /// Title and State pass true to SetValidValue, so both can be null, and neither has a
        /// length or format check here.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Title
        {
            get { return _Title; }
            set { ReportPropertyChanging("Title"); _Title = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Title"); }
        }
        private string _Title;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string State
        {
            get { return _State; }
            set { ReportPropertyChanging("State"); _State = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("State"); }
        }
        private string _State;

        /// <summary>
        /// VersionNo is not incremented by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int VersionNo
        {
            get { return _VersionNo; }
            set { ReportPropertyChanging("VersionNo"); _VersionNo = StructuralObject.SetValidValue(value); ReportPropertyChanged("VersionNo"); }
        }
        private int _VersionNo;

        /// <summary>
        /// The audit user names accept null.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string UserCreated
        {
            get { return _UserCreated; }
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

        /// <summary>
        /// DateCreated is required and defaults to DateTime.MinValue until it is assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set { ReportPropertyChanging("DateCreated"); _DateCreated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateCreated"); }
        }
        private DateTime _DateCreated;

        /// <summary>
        /// DateUpdated is nullable, so an instance that was never updated keeps null.
        /// </summary>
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
        /// The widget is excluded from XML and SOAP output but kept for data-contract
        /// serialization. Because ui_Widget is marked IsReference, a widget shared by several
        /// instances is written once and referenced after that.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_ui_WidgetInstance_ui_Widget", "ui_Widget")]
        public ui_Widget ui_Widget
        {
            // Value is null when the widget is not loaded. Assigning null removes the link.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Widget>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Widget", "ui_Widget").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Widget>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Widget", "ui_Widget").Value = value; }
        }
        /// <summary>
        /// This property is hidden from designers. It returns the same EntityReference as
        /// ui_Widget, so Load on it fills that property.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ui_Widget> ui_WidgetReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Widget>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Widget", "ui_Widget"); }
            // A null assignment is ignored. Other values are joined to this entity through
            // InitializeRelatedReference.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ui_Widget>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Widget", "ui_Widget", value); } }
        }

        /// <summary>
        /// The relationship name must match the one in this attribute and in the model, or the
        /// RelationshipManager fails at run time.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_ui_WidgetInstance_ui_Page", "ui_Page")]
        public ui_Page ui_Page
        {
            // The getter returns null until the page is loaded or assigned. Setting null detaches
            // this instance from its page.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Page>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Page", "ui_Page").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Page>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Page", "ui_Page").Value = value; }
        }
        /// <summary>
        /// Load on this reference fetches the owning page into ui_Page.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ui_Page> ui_PageReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Page>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Page", "ui_Page"); }
            // A null value is skipped, so this setter cannot remove the page link; assign null to
            // ui_Page instead.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ui_Page>("Rentetia.Portal.Core.FK_ui_WidgetInstance_ui_Page", "ui_Page", value); } }
        }

        #endregion
    }
}
