/*
 * Declares the portal's entity model to Entity Framework and provides the object context that
 * reaches it. The assembly attributes register the associations with their role names and
 * multiplicities, and mark them as foreign-key associations where the last argument is true.
 * Navigation properties in the entity classes look these up by name, so a renamed relationship
 * breaks them at run time. PORTAL_Entities opens the PORTAL_Entities container from configuration,
 * from a connection string or from an existing connection, with lazy loading on in all three
 * cases. It exposes one cached ObjectSet per entity set, typed add helpers for a few sets, and the
 * SearchNewsFeed function import.
 */
using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Metadata.Edm;

[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK__aspnet_Ro__Appli__5FB337D6", "aspnet_Applications", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.aspnet_Applications), "aspnet_Roles", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.aspnet_Roles))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK__aspnet_Pa__Appli__72C60C4A", "aspnet_Applications", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.aspnet_Applications), "aspnet_Paths", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.aspnet_Paths))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK__aspnet_Pe__PathI__787EE5A0", "aspnet_Paths", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.aspnet_Paths), "aspnet_PersonalizationAllUsers", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.aspnet_PersonalizationAllUsers), true)]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK__aspnet_Pe__PathI__7C4F7684", "aspnet_Paths", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.aspnet_Paths), "aspnet_PersonalizationPerUser", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.aspnet_PersonalizationPerUser), true)]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "aspnet_UsersInRoles", "aspnet_Roles", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.aspnet_Roles), "aspnet_Users", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.aspnet_Users))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_aspnet_UserEmailPreference_aspnet_Users", "aspnet_Users", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.aspnet_Users), "aspnet_UserEmailPreference", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.aspnet_UserEmailPreference), true)]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_aspnet_UserPersonalInfo_aspnet_Users", "aspnet_Users", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.aspnet_Users), "aspnet_UserPersonalInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.aspnet_UserPersonalInfo), true)]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_FinanceTransaction_FinanceAccount", "FinanceAccount", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.FinanceAccount), "FinanceTransaction", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.FinanceTransaction))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_FinanceTransaction_FinanceCategory", "FinanceCategory", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.FinanceCategory), "FinanceTransaction", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.FinanceTransaction))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_NewsSourceSection_NewsSource", "NewsSource", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.NewsSource), "NewsSourceSection", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.NewsSourceSection), true)]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_NewsFeed_NewsSource", "NewsSource", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.NewsSource), "NewsFeed", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.NewsFeed))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "NewsFeedSection", "NewsFeed", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.NewsFeed), "NewsSection", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.NewsSection))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_system_Email_system_EmailStatus", "system_EmailStatus", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.system_EmailStatus), "system_Email", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.system_Email))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_system_Log_system_LogCategory", "system_LogCategory", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.system_LogCategory), "system_Log", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.system_Log))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_system_Log_system_LogSeverity", "system_LogSeverity", RelationshipMultiplicity.ZeroOrOne, typeof(Rentetia.Portal.Core.system_LogSeverity), "system_Log", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.system_Log))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_ui_Page_ui_Layout", "ui_Layout", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.ui_Layout), "ui_Page", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.ui_Page), true)]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_ui_WidgetInstance_ui_Widget", "ui_Widget", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.ui_Widget), "ui_WidgetInstance", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.ui_WidgetInstance))]
[assembly: EdmRelationshipAttribute("Rentetia.Portal.Core", "FK_ui_WidgetInstance_ui_Page", "ui_Page", RelationshipMultiplicity.One, typeof(Rentetia.Portal.Core.ui_Page), "ui_WidgetInstance", RelationshipMultiplicity.Many, typeof(Rentetia.Portal.Core.ui_WidgetInstance))]

namespace Rentetia.Portal.Core
{
    /// <summary>
    /// The object context of the portal model (Model/Portal.csdl, .ssdl and .msl).
    /// </summary>
    public partial class PORTAL_Entities : ObjectContext
    {
        /// <summary>
        /// Reads the connection string named PORTAL_Entities from application configuration; the
        /// second argument names the default container, which is what lets the object sets below be
        /// created by set name alone.
        /// </summary>
        public PORTAL_Entities() : base("name=PORTAL_Entities", "PORTAL_Entities")
        {
            // Lazy loading lets navigation properties on tracked entities fetch related rows on
            // first read; each constructor sets it, so a new overload must do the same to behave
            // alike.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Takes a full entity connection string, which must carry the model metadata as well as
        /// the store connection.
        /// </summary>
        public PORTAL_Entities(string connectionString) : base(connectionString, "PORTAL_Entities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Uses a connection the caller has already built, under the same container name.
        /// </summary>
        public PORTAL_Entities(EntityConnection connection) : base(connection, "PORTAL_Entities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Each set is created on first access and kept in its field, so repeated reads within one
        /// context return the same ObjectSet; the string must match the entity set name in the
        /// container.
        /// </summary>
        public ObjectSet<aspnet_Applications> aspnet_Applications
        {
            get { return _aspnet_Applications ?? (_aspnet_Applications = base.CreateObjectSet<aspnet_Applications>("aspnet_Applications")); }
        }
        private ObjectSet<aspnet_Applications> _aspnet_Applications;

        /// <summary>
        /// aspnet_Users and aspnet_Roles are joined many-to-many through the aspnet_UsersInRoles
        /// relationship declared above, so role membership is a collection link with no set of its
        /// own.
        /// </summary>
        public ObjectSet<aspnet_Users> aspnet_Users
        {
            get { return _aspnet_Users ?? (_aspnet_Users = base.CreateObjectSet<aspnet_Users>("aspnet_Users")); }
        }
        private ObjectSet<aspnet_Users> _aspnet_Users;

        public ObjectSet<aspnet_Roles> aspnet_Roles
        {
            get { return _aspnet_Roles ?? (_aspnet_Roles = base.CreateObjectSet<aspnet_Roles>("aspnet_Roles")); }
        }
        private ObjectSet<aspnet_Roles> _aspnet_Roles;

        public ObjectSet<aspnet_Paths> aspnet_Paths
        {
            get { return _aspnet_Paths ?? (_aspnet_Paths = base.CreateObjectSet<aspnet_Paths>("aspnet_Paths")); }
        }
        private ObjectSet<aspnet_Paths> _aspnet_Paths;

        public ObjectSet<aspnet_PersonalizationAllUsers> aspnet_PersonalizationAllUsers
        {
            get { return _aspnet_PersonalizationAllUsers ?? (_aspnet_PersonalizationAllUsers = base.CreateObjectSet<aspnet_PersonalizationAllUsers>("aspnet_PersonalizationAllUsers")); }
        }
        private ObjectSet<aspnet_PersonalizationAllUsers> _aspnet_PersonalizationAllUsers;

        public ObjectSet<aspnet_PersonalizationPerUser> aspnet_PersonalizationPerUser
        {
            get { return _aspnet_PersonalizationPerUser ?? (_aspnet_PersonalizationPerUser = base.CreateObjectSet<aspnet_PersonalizationPerUser>("aspnet_PersonalizationPerUser")); }
        }
        private ObjectSet<aspnet_PersonalizationPerUser> _aspnet_PersonalizationPerUser;

        /// <summary>
        /// aspnet_UserEmailPreference and aspnet_UserPersonalInfo each hang off one aspnet_Users
        /// row, at most one per user, and both are declared as foreign-key associations.
        /// </summary>
        public ObjectSet<aspnet_UserEmailPreference> aspnet_UserEmailPreference
        {
            get { return _aspnet_UserEmailPreference ?? (_aspnet_UserEmailPreference = base.CreateObjectSet<aspnet_UserEmailPreference>("aspnet_UserEmailPreference")); }
        }
        private ObjectSet<aspnet_UserEmailPreference> _aspnet_UserEmailPreference;

        public ObjectSet<aspnet_UserPersonalInfo> aspnet_UserPersonalInfo
        {
            get { return _aspnet_UserPersonalInfo ?? (_aspnet_UserPersonalInfo = base.CreateObjectSet<aspnet_UserPersonalInfo>("aspnet_UserPersonalInfo")); }
        }
        private ObjectSet<aspnet_UserPersonalInfo> _aspnet_UserPersonalInfo;

        public ObjectSet<aspnet_Country> aspnet_Country
        {
            get { return _aspnet_Country ?? (_aspnet_Country = base.CreateObjectSet<aspnet_Country>("aspnet_Country")); }
        }
        private ObjectSet<aspnet_Country> _aspnet_Country;

        public ObjectSet<aspnet_State> aspnet_State
        {
            get { return _aspnet_State ?? (_aspnet_State = base.CreateObjectSet<aspnet_State>("aspnet_State")); }
        }
        private ObjectSet<aspnet_State> _aspnet_State;

        /// <summary>
        /// Transactions are linked to accounts and categories through relationships rather than key
        /// columns, so these three sets are queried separately unless the links are loaded.
        /// </summary>
        public ObjectSet<FinanceAccount> FinanceAccount
        {
            get { return _FinanceAccount ?? (_FinanceAccount = base.CreateObjectSet<FinanceAccount>("FinanceAccount")); }
        }
        private ObjectSet<FinanceAccount> _FinanceAccount;

        public ObjectSet<FinanceCategory> FinanceCategory
        {
            get { return _FinanceCategory ?? (_FinanceCategory = base.CreateObjectSet<FinanceCategory>("FinanceCategory")); }
        }
        private ObjectSet<FinanceCategory> _FinanceCategory;

        public ObjectSet<FinanceTransaction> FinanceTransaction
        {
            get { return _FinanceTransaction ?? (_FinanceTransaction = base.CreateObjectSet<FinanceTransaction>("FinanceTransaction")); }
        }
        private ObjectSet<FinanceTransaction> _FinanceTransaction;

        /// <summary>
        /// NewsFeed rows can also come from SearchNewsFeed, which materialises them into this same
        /// context.
        /// </summary>
        public ObjectSet<NewsSource> NewsSource
        {
            get { return _NewsSource ?? (_NewsSource = base.CreateObjectSet<NewsSource>("NewsSource")); }
        }
        private ObjectSet<NewsSource> _NewsSource;

        public ObjectSet<NewsSection> NewsSection
        {
            get { return _NewsSection ?? (_NewsSection = base.CreateObjectSet<NewsSection>("NewsSection")); }
        }
        private ObjectSet<NewsSection> _NewsSection;

        /// <summary>
        /// NewsSourceSection is an entity with its own set, while feeds and sections are linked by
        /// NewsFeedSection, which has no set and is changed only through NewsFeed.NewsSection.
        /// </summary>
        public ObjectSet<NewsSourceSection> NewsSourceSection
        {
            get { return _NewsSourceSection ?? (_NewsSourceSection = base.CreateObjectSet<NewsSourceSection>("NewsSourceSection")); }
        }
        private ObjectSet<NewsSourceSection> _NewsSourceSection;

        public ObjectSet<NewsFeed> NewsFeed
        {
            get { return _NewsFeed ?? (_NewsFeed = base.CreateObjectSet<NewsFeed>("NewsFeed")); }
        }
        private ObjectSet<NewsFeed> _NewsFeed;

        /// <summary>
        /// system_Email rows may point to at most one system_EmailStatus, and system_Log rows to at
        /// most one category and one severity, per the relationships declared above.
        /// </summary>
        public ObjectSet<system_Email> system_Email
        {
            get { return _system_Email ?? (_system_Email = base.CreateObjectSet<system_Email>("system_Email")); }
        }
        private ObjectSet<system_Email> _system_Email;

        public ObjectSet<system_EmailStatus> system_EmailStatus
        {
            get { return _system_EmailStatus ?? (_system_EmailStatus = base.CreateObjectSet<system_EmailStatus>("system_EmailStatus")); }
        }
        private ObjectSet<system_EmailStatus> _system_EmailStatus;

        public ObjectSet<system_EmailTemplate> system_EmailTemplate
        {
            get { return _system_EmailTemplate ?? (_system_EmailTemplate = base.CreateObjectSet<system_EmailTemplate>("system_EmailTemplate")); }
        }
        private ObjectSet<system_EmailTemplate> _system_EmailTemplate;

        public ObjectSet<system_Log> system_Log
        {
            get { return _system_Log ?? (_system_Log = base.CreateObjectSet<system_Log>("system_Log")); }
        }
        private ObjectSet<system_Log> _system_Log;

        public ObjectSet<system_LogCategory> system_LogCategory
        {
            get { return _system_LogCategory ?? (_system_LogCategory = base.CreateObjectSet<system_LogCategory>("system_LogCategory")); }
        }
        private ObjectSet<system_LogCategory> _system_LogCategory;

        public ObjectSet<system_LogSeverity> system_LogSeverity
        {
            get { return _system_LogSeverity ?? (_system_LogSeverity = base.CreateObjectSet<system_LogSeverity>("system_LogSeverity")); }
        }
        private ObjectSet<system_LogSeverity> _system_LogSeverity;

        public ObjectSet<system_Configuration> system_Configuration
        {
            get { return _system_Configuration ?? (_system_Configuration = base.CreateObjectSet<system_Configuration>("system_Configuration")); }
        }
        private ObjectSet<system_Configuration> _system_Configuration;

        /// <summary>
        /// Each ui_Page needs exactly one ui_Layout, and each ui_WidgetInstance needs exactly one
        /// ui_Widget and one ui_Page, so adding an instance without both links fails at
        /// SaveChanges.
        /// </summary>
        public ObjectSet<ui_Layout> ui_Layout
        {
            get { return _ui_Layout ?? (_ui_Layout = base.CreateObjectSet<ui_Layout>("ui_Layout")); }
        }
        private ObjectSet<ui_Layout> _ui_Layout;

        public ObjectSet<ui_Widget> ui_Widget
        {
            get { return _ui_Widget ?? (_ui_Widget = base.CreateObjectSet<ui_Widget>("ui_Widget")); }
        }
        private ObjectSet<ui_Widget> _ui_Widget;

        public ObjectSet<ui_Page> ui_Page
        {
            get { return _ui_Page ?? (_ui_Page = base.CreateObjectSet<ui_Page>("ui_Page")); }
        }
        private ObjectSet<ui_Page> _ui_Page;

        public ObjectSet<ui_WidgetInstance> ui_WidgetInstance
        {
            get { return _ui_WidgetInstance ?? (_ui_WidgetInstance = base.CreateObjectSet<ui_WidgetInstance>("ui_WidgetInstance")); }
        }
        private ObjectSet<ui_WidgetInstance> _ui_WidgetInstance;

        /// <summary>
        /// AddObject puts the entity into the named set in the Added state, and it is inserted at
        /// the next SaveChanges. Only six sets have such a helper; the rest can be added through
        /// their ObjectSet.
        /// </summary>
        public void AddToaspnet_Roles(aspnet_Roles aspnet_Roles)
        {
            base.AddObject("aspnet_Roles", aspnet_Roles);
        }

        public void AddTosystem_Email(system_Email system_Email)
        {
            base.AddObject("system_Email", system_Email);
        }

        public void AddTosystem_LogCategory(system_LogCategory system_LogCategory)
        {
            base.AddObject("system_LogCategory", system_LogCategory);
        }

        public void AddToui_Widget(ui_Widget ui_Widget)
        {
            base.AddObject("ui_Widget", ui_Widget);
        }

        /// <summary>
        /// Adding a page or widget instance also adds any new related entities reachable from it,
        /// since AddObject brings the whole unattached graph into the Added state.
        /// </summary>
        public void AddToui_WidgetInstance(ui_WidgetInstance ui_WidgetInstance)
        {
            base.AddObject("ui_WidgetInstance", ui_WidgetInstance);
        }

        public void AddToui_Page(ui_Page ui_Page)
        {
            base.AddObject("ui_Page", ui_Page);
        }

        /// <summary>
        /// Calls the SearchNewsFeed function import and materialises each returned row as a
        /// NewsFeed entity. The ObjectResult can be enumerated only once, so callers that need the
        /// rows twice should copy them into a list.
        /// </summary>
        public ObjectResult<NewsFeed> SearchNewsFeed(Nullable<int> sectionId, Nullable<int> sourceId, Nullable<int> pageSize, string search, Nullable<int> currentPage, Nullable<DateTime> startDate, Nullable<DateTime> endDate, Nullable<int> sortBy, ObjectParameter totalRecords)
        {
            // Each nullable argument becomes a named parameter; when it has no value, a parameter
            // carrying only its type is built instead, so the function receives a typed null. For
            // example, sectionId 3, sourceId null and pageSize 20 send 3, a null int and 20.
            ObjectParameter sectionIdParameter = sectionId.HasValue ? new ObjectParameter("sectionId", sectionId) : new ObjectParameter("sectionId", typeof(int));
            ObjectParameter sourceIdParameter = sourceId.HasValue ? new ObjectParameter("sourceId", sourceId) : new ObjectParameter("sourceId", typeof(int));
            // Paging is left to the function: pageSize and currentPage are only forwarded, with no
            // default or range check here.
            ObjectParameter pageSizeParameter = pageSize.HasValue ? new ObjectParameter("pageSize", pageSize) : new ObjectParameter("pageSize", typeof(int));
            // search is tested against null, not emptiness, so an empty string is sent as an empty
            // string rather than as null.
            ObjectParameter searchParameter = search != null ? new ObjectParameter("search", search) : new ObjectParameter("search", typeof(string));
            ObjectParameter currentPageParameter = currentPage.HasValue ? new ObjectParameter("currentPage", currentPage) : new ObjectParameter("currentPage", typeof(int));
            // Start and end dates are passed independently, with no check here that the start
            // precedes the end.
            ObjectParameter startDateParameter = startDate.HasValue ? new ObjectParameter("startDate", startDate) : new ObjectParameter("startDate", typeof(DateTime));
            ObjectParameter endDateParameter = endDate.HasValue ? new ObjectParameter("endDate", endDate) : new ObjectParameter("endDate", typeof(DateTime));
            // sortBy is forwarded as a bare int; what each number selects is decided by the
            // function, not here.
            ObjectParameter sortByParameter = sortBy.HasValue ? new ObjectParameter("sortBy", sortBy) : new ObjectParameter("sortBy", typeof(int));
            // Parameters go in this fixed order with totalRecords last, exactly as the caller
            // built it. Anything the function writes back into it is readable from its Value only
            // after the returned rows have been read through.
            return base.ExecuteFunction<NewsFeed>("SearchNewsFeed", sectionIdParameter, sourceIdParameter, pageSizeParameter, searchParameter, currentPageParameter, startDateParameter, endDateParameter, sortByParameter, totalRecords);
        }
    }
}
