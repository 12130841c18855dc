/*
 * Maps a finance account for the portal's object context: a required Guid key, a required name and
 * optional notes. Every setter reports the change to the change tracker before and after storing
 * the value, which is how edits reach SaveChanges. Transactions refer to an account through the
 * FK_FinanceTransaction_FinanceAccount relationship rather than through a column here.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="FinanceAccount")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class FinanceAccount : EntityObject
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
        public string AccountName
        {
            get { return _AccountName; }
            // Passing false to SetValidValue makes a null name throw a ConstraintException, while
            // an empty string is stored.
            set { ReportPropertyChanging("AccountName"); _AccountName = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("AccountName"); }
        }
        private string _AccountName;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Notes
        {
            get { return _Notes; }
            set { ReportPropertyChanging("Notes"); _Notes = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Notes"); }
        }
        private string _Notes;

        #endregion
    }
}
