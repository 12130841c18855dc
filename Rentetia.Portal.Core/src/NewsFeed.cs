/*
 * Maps one news item for the portal's object context: an int key, a required Guid string, optional
 * caption, full text and link, a required weighting and optional audit fields. Setters report each
 * change to the change tracker around the store. Each item belongs to exactly one NewsSource and
 * may sit in any number of NewsSection rows through the many-to-many NewsFeedSection relationship.
 * Both links are kept by the relationship manager, not by columns here. SearchNewsFeed in
 * PORTAL_Entities.cs returns these entities.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="NewsFeed")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class NewsFeed : EntityObject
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
        public string Guid
        {
            // Inside this class the name Guid means this string property, so System.Guid would
            // have to be written in full here. A null value throws a ConstraintException, while
            // any string, empty included, is accepted.
            get { return _Guid; }
            set { ReportPropertyChanging("Guid"); _Guid = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Guid"); }
        }
        private string _Guid;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Caption
        {
            get { return _Caption; }
            set { ReportPropertyChanging("Caption"); _Caption = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Caption"); }
        }
        private string _Caption;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string FullText
        {
            get { return _FullText; }
            set { ReportPropertyChanging("FullText"); _FullText = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("FullText"); }
        }
        private string _FullText;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Uri
        {
            get { return _Uri; }
            set { ReportPropertyChanging("Uri"); _Uri = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Uri"); }
        }
        private string _Uri;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public int Weighting
        {
            get { return _Weighting; }
            // Weighting is a plain non-nullable int with no range check, so it starts at 0 and
            // takes any value, negative included.
            set { ReportPropertyChanging("Weighting"); _Weighting = StructuralObject.SetValidValue(value); ReportPropertyChanged("Weighting"); }
        }
        private int _Weighting;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string UserCreated
        {
            get { return _UserCreated; }
            set { ReportPropertyChanging("UserCreated"); _UserCreated = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("UserCreated"); }
        }
        private string _UserCreated;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string UserUpdated
        {
            get { return _UserUpdated; }
            set { ReportPropertyChanging("UserUpdated"); _UserUpdated = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("UserUpdated"); }
        }
        private string _UserUpdated;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public DateTime? DateCreated
        {
            get { return _DateCreated; }
            // Unlike in FinanceTransaction, DateCreated here is nullable, so an item need not
            // carry a creation time.
            set { ReportPropertyChanging("DateCreated"); _DateCreated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateCreated"); }
        }
        private DateTime? _DateCreated;

        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public DateTime? DateUpdated
        {
            get { return _DateUpdated; }
            set { ReportPropertyChanging("DateUpdated"); _DateUpdated = StructuralObject.SetValidValue(value); ReportPropertyChanged("DateUpdated"); }
        }
        private DateTime? _DateUpdated;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Follows the FK_NewsFeed_NewsSource declaration, which requires one source per item.
        /// Value is null until a source is set or loaded, and lazy loading on a tracked item can
        /// fetch it on first read.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "FK_NewsFeed_NewsSource", "NewsSource")]
        public NewsSource NewsSource
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NewsSource>("Rentetia.Portal.Core.FK_NewsFeed_NewsSource", "NewsSource").Value; }
            // Assigning null removes the link, after which SaveChanges fails the required
            // multiplicity unless a source is set again.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NewsSource>("Rentetia.Portal.Core.FK_NewsFeed_NewsSource", "NewsSource").Value = value; }
        }
        /// <summary>
        /// Exposes Load, IsLoaded and EntityKey for the source; a null assignment is ignored, so
        /// deserialising without it keeps the empty reference.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<NewsSource> NewsSourceReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NewsSource>("Rentetia.Portal.Core.FK_NewsFeed_NewsSource", "NewsSource"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<NewsSource>("Rentetia.Portal.Core.FK_NewsFeed_NewsSource", "NewsSource", value); } }
        }

        /// <summary>
        /// Adding or removing sections changes NewsFeedSection links, which are written at
        /// SaveChanges. A null assignment is ignored, and a non-null collection is attached through
        /// InitializeRelatedCollection.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rentetia.Portal.Core", "NewsFeedSection", "NewsSection")]
        public EntityCollection<NewsSection> NewsSection
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NewsSection>("Rentetia.Portal.Core.NewsFeedSection", "NewsSection"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NewsSection>("Rentetia.Portal.Core.NewsFeedSection", "NewsSection", value); } }
        }

        #endregion
    }
}
