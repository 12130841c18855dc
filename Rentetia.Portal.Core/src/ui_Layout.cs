/*
 * Maps page layouts to an Entity Framework entity with an integer key and a required name; ui_Page
 * refers to it through the FK_ui_Page_ui_Layout relationship.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="ui_Layout")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ui_Layout : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// The key defaults to 0 and is fixed once the entity is tracked, because
        /// ReportPropertyChanging throws for key properties.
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
        /// A null Name throws a ConstraintException from SetValidValue before the field changes.
        /// </summary>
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
