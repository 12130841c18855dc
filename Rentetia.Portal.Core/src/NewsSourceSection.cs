/*
 * Maps one RSS address row keyed by the pair of SourceId and SectionId, with a required RSSUri.
 * Setters report each change to the change tracker around the store. Its tie to NewsSource is a
 * foreign-key association, so the owning source comes from a key value, and this class has no
 * navigation property for it.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="NewsSourceSection")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class NewsSourceSection : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int SourceId
        {
            // Changing either key part on a tracked row is refused like any key change.
            get { return _SourceId; }
            set { ReportPropertyChanging("SourceId"); _SourceId = StructuralObject.SetValidValue(value); ReportPropertyChanged("SourceId"); }
        }
        private int _SourceId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int SectionId
        {
            get { return _SectionId; }
            set { ReportPropertyChanging("SectionId"); _SectionId = StructuralObject.SetValidValue(value); ReportPropertyChanged("SectionId"); }
        }
        private int _SectionId;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string RSSUri
        {
            get { return _RSSUri; }
            // A null RSSUri throws a ConstraintException; its format is not checked.
            set { ReportPropertyChanging("RSSUri"); _RSSUri = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("RSSUri"); }
        }
        private string _RSSUri;

        #endregion
    }
}
