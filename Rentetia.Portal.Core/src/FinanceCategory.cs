/*
 * Maps a finance category for the portal's object context: a required Guid key and a required
 * name, with each setter reporting the change to the change tracker around the store. A
 * transaction may name at most one category through FK_FinanceTransaction_FinanceCategory.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="FinanceCategory")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class FinanceCategory : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid ID
        {
            get { return _ID; }
            set { ReportPropertyChanging("ID"); _ID = StructuralObject.SetValidValue(value); ReportPropertyChanged("ID"); }
        }
        private Guid _ID;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get { return _Name; }
            // A null name throws a ConstraintException from SetValidValue; an empty string passes.
            set { ReportPropertyChanging("Name"); _Name = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Name"); }
        }
        private string _Name;

        #endregion
    }
}
