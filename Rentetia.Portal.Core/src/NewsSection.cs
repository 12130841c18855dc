/*
 * Maps a news section for the portal's object context: an int key, a required name and an int
 * order. Setters report each change to the change tracker around the store. Feeds join sections
 * through the many-to-many NewsFeedSection relationship declared in PORTAL_Entities.cs, and this
 * class exposes no property for it.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="NewsSection")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class NewsSection : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get { return _Id; }
            set { ReportPropertyChanging("Id"); _Id = StructuralObject.SetValidValue(value); ReportPropertyChanged("Id"); }
        }
        private int _Id;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get { return _Name; }
            set { ReportPropertyChanging("Name"); _Name = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Name"); }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int Order
        {
            // Order is a plain int that starts at 0, with no range check, and nothing here keeps
            // values unique across sections.
            get { return _Order; }
            set { ReportPropertyChanging("Order"); _Order = StructuralObject.SetValidValue(value); ReportPropertyChanged("Order"); }
        }
        private int _Order;

        #endregion
    }
}
