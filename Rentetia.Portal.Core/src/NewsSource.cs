/*
 * Maps a news source for the portal's object context: an int key, a required name and the
 * NewsSourceSection rows owned by it. Setters report each change to the change tracker around the
 * store. Feeds also point to one source through FK_NewsFeed_NewsSource, though no collection for
 * that side is exposed here.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="NewsSource")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class NewsSource : EntityObject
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
            // A null name throws a ConstraintException; an empty one passes.
            set { ReportPropertyChanging("Name"); _Name = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Name"); }
        }
        private string _Name;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Declared in PORTAL_Entities.cs as a foreign-key association of one source to many rows,
        /// so each row also carries its source as a key value. A null assignment is ignored.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_NewsSourceSection_NewsSource", "NewsSourceSection")]
        public EntityCollection<NewsSourceSection> NewsSourceSection
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NewsSourceSection>("Rentetia.Portal.Core.FK_NewsSourceSection_NewsSource", "NewsSourceSection"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NewsSourceSection>("Rentetia.Portal.Core.FK_NewsSourceSection_NewsSource", "NewsSourceSection", value); } }
        }

        #endregion
    }
}
