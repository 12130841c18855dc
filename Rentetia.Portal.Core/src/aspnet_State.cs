/*
 * Maps a state or region lookup row as an Entity Framework entity, keyed by a caller-supplied
 * string and carrying a country key and a name.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="aspnet_State")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class aspnet_State : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// The key is required: SetValidValue throws on null, and the context refuses changes to
        /// the key once the entity is tracked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string ID
        {
            get { return _ID; }
            set { ReportPropertyChanging("ID"); _ID = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("ID"); }
        }
        private string _ID;

        /// <summary>
        /// This holds a country key as plain text with no declared association to aspnet_Country.
        /// Finding the country therefore means a separate query that matches aspnet_Country.ID
        /// against this value.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string CountryID
        {
            get { return _CountryID; }
            set { ReportPropertyChanging("CountryID"); _CountryID = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("CountryID"); }
        }
        private string _CountryID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get { return _Name; }
            set { ReportPropertyChanging("Name"); _Name = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Name"); }
        }
        private string _Name;

        #endregion
    }
}
