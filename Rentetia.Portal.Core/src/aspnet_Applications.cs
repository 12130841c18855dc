/*
 * Defines an Entity Framework ObjectContext entity for the aspnet_Applications set, with four
 * scalar columns and no navigation properties. Each setter calls ReportPropertyChanging, stores
 * the value through StructuralObject.SetValidValue, and then calls ReportPropertyChanged. This
 * order lets the context's change tracker see the old value first and the new value second.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_Applications")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_Applications : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This is the key property. Once the entity is tracked by a context, Entity Framework
        /// refuses changes to it, so assign it before attaching or adding.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid ApplicationId
        {
            get { return _ApplicationId; }
            set { ReportPropertyChanging("ApplicationId"); _ApplicationId = StructuralObject.SetValidValue(value); ReportPropertyChanged("ApplicationId"); }
        }
        private Guid _ApplicationId;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string ApplicationName
        {
            get { return _ApplicationName; }
            // Passing false as the nullability flag makes SetValidValue throw on null before the
            // field is assigned. In that case ReportPropertyChanged is never raised.
            set { ReportPropertyChanging("ApplicationName"); _ApplicationName = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("ApplicationName"); }
        }
        private string _ApplicationName;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string LoweredApplicationName
        {
            get { return _LoweredApplicationName; }
            // Nothing here derives this from ApplicationName, so callers set both values
            // themselves, for example "Portal" and "portal".
            set { ReportPropertyChanging("LoweredApplicationName"); _LoweredApplicationName = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("LoweredApplicationName"); }
        }
        private string _LoweredApplicationName;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get { return _Description; }
            // The true flag lets null through, which matches the nullable column.
            set { ReportPropertyChanging("Description"); _Description = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Description"); }
        }
        private string _Description;

        #endregion
    }
}
