/*
 * Holds a per-user personalization record as an Entity Framework entity: a settings blob and a
 * last-write time for one user on one path. Unlike the all-users record, it has its own Guid key.
 * PathId and UserId are nullable plain values with no navigation properties, so nothing in this
 * class ties them to existing rows.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_PersonalizationPerUser")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_PersonalizationPerUser : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This is a surrogate key, so as far as this class is concerned several rows may share the
        /// same PathId and UserId pair.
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
        /// The value-type SetValidValue overload accepts null for a nullable Guid, so a record can
        /// exist without a path, and the same holds for UserId below.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public Guid? PathId
        {
            get { return _PathId; }
            set { ReportPropertyChanging("PathId"); _PathId = StructuralObject.SetValidValue(value); ReportPropertyChanged("PathId"); }
        }
        private Guid? _PathId;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public Guid? UserId
        {
            get { return _UserId; }
            set { ReportPropertyChanging("UserId"); _UserId = StructuralObject.SetValidValue(value); ReportPropertyChanged("UserId"); }
        }
        private Guid? _UserId;

        /// <summary>
        /// This blob is required, like the all-users blob: assigning null throws before
        /// ReportPropertyChanged runs.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public byte[] PageSettings
        {
            get { return _PageSettings; }
            set { ReportPropertyChanging("PageSettings"); _PageSettings = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("PageSettings"); }
        }
        private byte[] _PageSettings;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public DateTime LastUpdatedDate
        {
            get { return _LastUpdatedDate; }
            set { ReportPropertyChanging("LastUpdatedDate"); _LastUpdatedDate = StructuralObject.SetValidValue(value); ReportPropertyChanged("LastUpdatedDate"); }
        }
        private DateTime _LastUpdatedDate;

        #endregion
    }
}
