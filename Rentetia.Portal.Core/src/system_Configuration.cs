/*
 * Maps a configuration setting row as an Entity Framework entity: a name and an optional value,
 * scoped by an application id and an optional group. The integer key is separate from the name,
 * and no navigation properties link this entity to others.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="system_Configuration")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class system_Configuration : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This is the integer key, and nothing here generates it. It comes from the caller or the
        /// store, and it cannot be changed once the entity is tracked.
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
        /// This is a required string. Unlike aspnet_Applications.ApplicationId it is not a Guid,
        /// and no association is declared, so any lookup by application compares text.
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
        /// The group is optional: passing true to SetValidValue accepts null.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Group
        {
            get { return _Group; }
            set { ReportPropertyChanging("Group"); _Group = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Group"); }
        }
        private string _Group;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get { return _Name; }
            set { ReportPropertyChanging("Name"); _Name = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Name"); }
        }
        private string _Name;

        /// <summary>
        /// The value is nullable text, so a setting can exist with no value. Callers convert the
        /// text to any other type themselves.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Value
        {
            get { return _Value; }
            set { ReportPropertyChanging("Value"); _Value = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Value"); }
        }
        private string _Value;

        #endregion
    }
}
