/*
 * Maps a user's portal page to an Entity Framework entity with a Guid key, a title, an owner id, a
 * layout number, a version, audit fields and a row timestamp, plus a navigation to its ui_Layout.
 * Each scalar setter reports the change before and after the assignment, so the state manager can
 * keep the original value for updates. The layout navigation and its Reference property both go
 * through the RelationshipManager under FK_ui_Page_ui_Layout. ui_WidgetInstance points back to
 * this type through its own relationship.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="ui_Page")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ui_Page : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// The Guid key is not generated here. A new page keeps Guid.Empty until a caller assigns
        /// one, and the key cannot change once the page is tracked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid ID
        {
            get { return _ID; }
            set { ReportPropertyChanging("ID"); _ID = StructuralObject.SetValidValue(value); ReportPropertyChanged("ID"); }
        }
        private Guid _ID;

        /// <summary>
        /// Title is required: a null assignment throws a ConstraintException and leaves the old
        /// title in place.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string Title
        {
            get { return _Title; }
            set { ReportPropertyChanging("Title"); _Title = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Title"); }
        }
        private string _Title;

        /// <summary>
        /// UserId is a non-nullable Guid, so an unset owner is stored as Guid.Empty rather than
        /// null.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public Guid UserId
        {
            get { return _UserId; }
            set { ReportPropertyChanging("UserId"); _UserId = StructuralObject.SetValidValue(value); ReportPropertyChanged("UserId"); }
        }
        private Guid _UserId;

        /// <summary>
        /// LayoutType is an int with no range check in this setter, so any value is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int LayoutType
        {
            get { return _LayoutType; }
            set { ReportPropertyChanging("LayoutType"); _LayoutType = StructuralObject.SetValidValue(value); ReportPropertyChanged("LayoutType"); }
        }
        private int _LayoutType;

        /// <summary>
        /// Nothing in this class increments VersionNo; callers set it like any other column.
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
        /// The audit user names are nullable strings and pass true to SetValidValue, so null is
        /// accepted for both.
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
        /// DateCreated is required and defaults to DateTime.MinValue. DateUpdated is DateTime?, so
        /// a page that was never updated can keep null there.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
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

        /// <summary>
        /// The byte array goes through SetValidValue with true, so a null timestamp is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] Timestamp
        {
            get { return _Timestamp; }
            set { ReportPropertyChanging("Timestamp"); _Timestamp = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Timestamp"); }
        }
        private byte[] _Timestamp;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The layout is left out of XML and SOAP output but kept for data-contract serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_ui_Page_ui_Layout", "ui_Layout")]
        public ui_Layout ui_Layout
        {
            // Value is null when the layout is not loaded or not related. Assigning null removes
            // the relationship.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Layout>("Rentetia.Portal.Core.FK_ui_Page_ui_Layout", "ui_Layout").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Layout>("Rentetia.Portal.Core.FK_ui_Page_ui_Layout", "ui_Layout").Value = value; }
        }
        /// <summary>
        /// This property returns the shared EntityReference, so Load on it fills ui_Layout.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ui_Layout> ui_LayoutReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ui_Layout>("Rentetia.Portal.Core.FK_ui_Page_ui_Layout", "ui_Layout"); }
            // A null value is ignored, so this setter cannot clear the relationship; assign null
            // to ui_Layout for that.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ui_Layout>("Rentetia.Portal.Core.FK_ui_Page_ui_Layout", "ui_Layout", value); } }
        }

        #endregion
    }
}
