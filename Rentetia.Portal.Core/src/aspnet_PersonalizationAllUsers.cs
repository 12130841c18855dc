/*
 * Holds one shared personalization record per path as an Entity Framework entity: a binary
 * settings blob and the time it was last written. PathId is both the key and the only link to a
 * path, since no navigation property is declared.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_PersonalizationAllUsers")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_PersonalizationAllUsers : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid PathId
        {
            get { return _PathId; }
            set { ReportPropertyChanging("PathId"); _PathId = StructuralObject.SetValidValue(value); ReportPropertyChanged("PathId"); }
        }
        private Guid _PathId;

        /// <summary>
        /// This blob is required: assigning null makes SetValidValue throw, while an empty array
        /// passes.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public byte[] PageSettings
        {
            get { return _PageSettings; }
            set { ReportPropertyChanging("PageSettings"); _PageSettings = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("PageSettings"); }
        }
        private byte[] _PageSettings;

        /// <summary>
        /// This is a non-nullable DateTime, so a new instance holds default(DateTime) until the
        /// caller assigns it.
        /// </summary>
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
