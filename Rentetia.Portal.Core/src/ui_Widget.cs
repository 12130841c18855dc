/*
 * Maps a widget definition to an Entity Framework entity with a Guid key, a required name and
 * optional text fields for URL, description, author, body, default state and icon. It also holds a
 * version, a default flag, an ordering number, audit fields and a timestamp. The class has no
 * navigation properties of its own; placed instances refer to it from ui_WidgetInstance through
 * FK_ui_WidgetInstance_ui_Widget. Every setter follows one pattern: ReportPropertyChanging, then
 * SetValidValue, then ReportPropertyChanged, so the state manager records the old value before the
 * field changes.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="ui_Widget")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ui_Widget : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// The key stays Guid.Empty until a caller assigns it. It cannot be changed once the widget
        /// is tracked, because ReportPropertyChanging throws for key properties.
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
        /// Name is the only string here that rejects null: SetValidValue with false throws a
        /// ConstraintException.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get { return _Name; }
            set { ReportPropertyChanging("Name"); _Name = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Name"); }
        }
        private string _Name;

        /// <summary>
        /// Url and the other optional strings pass true, so null is stored as is, with no format or
        /// length check.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Url
        {
            get { return _Url; }
            set { ReportPropertyChanging("Url"); _Url = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Url"); }
        }
        private string _Url;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get { return _Description; }
            set { ReportPropertyChanging("Description"); _Description = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Description"); }
        }
        private string _Description;

        /// <summary>
        /// VersionNo is not incremented by this class; callers must set it themselves.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int VersionNo
        {
            get { return _VersionNo; }
            set { ReportPropertyChanging("VersionNo"); _VersionNo = StructuralObject.SetValidValue(value); ReportPropertyChanged("VersionNo"); }
        }
        private int _VersionNo;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Author
        {
            get { return _Author; }
            set { ReportPropertyChanging("Author"); _Author = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Author"); }
        }
        private string _Author;

        /// <summary>
        /// IsDefault is a plain bool that defaults to false. Nothing here limits how many widgets
        /// can be marked as the default.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDefault
        {
            get { return _IsDefault; }
            set { ReportPropertyChanging("IsDefault"); _IsDefault = StructuralObject.SetValidValue(value); ReportPropertyChanged("IsDefault"); }
        }
        private bool _IsDefault;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Body
        {
            get { return _Body; }
            set { ReportPropertyChanging("Body"); _Body = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Body"); }
        }
        private string _Body;

        /// <summary>
        /// DefaultState is a nullable string with no format check; ui_WidgetInstance has its own
        /// State column.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string DefaultState
        {
            get { return _DefaultState; }
            set { ReportPropertyChanging("DefaultState"); _DefaultState = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("DefaultState"); }
        }
        private string _DefaultState;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Icon
        {
            get { return _Icon; }
            set { ReportPropertyChanging("Icon"); _Icon = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Icon"); }
        }
        private string _Icon;

        /// <summary>
        /// OrderNo defaults to 0 and has no uniqueness or range check here, so two widgets can
        /// share the same order value.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int OrderNo
        {
            get { return _OrderNo; }
            set { ReportPropertyChanging("OrderNo"); _OrderNo = StructuralObject.SetValidValue(value); ReportPropertyChanged("OrderNo"); }
        }
        private int _OrderNo;

        /// <summary>
        /// UserCreated and UserUpdated are optional and accept null.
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
        /// DateCreated is non-nullable, so it stays DateTime.MinValue unless set. DateUpdated below
        /// can stay null.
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
        /// The timestamp is nullable, so SetValidValue with true accepts null.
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
    }
}
