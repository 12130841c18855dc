/*
 * Serves lookup lists: countries, the states of one country, and users with a display name, each
 * read from Context after RenewContext. Every method returns a LINQ query over an anonymous type
 * typed as object, so the database is only queried when the caller enumerates the result, and
 * callers cannot name the element type.
 */
using System.Linq;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;

namespace Rentetia.Portal.Data.SqlServer
{
    public class LookupDao : BaseDao, ILookupDao
    {
        public LookupDao()
        {

        }

        public LookupDao(string connectionString)
            : base(connectionString)
        {

        }

        public object GetCountries()
        {
            RenewContext();
            var found = from c in Context.aspnet_Country
                        orderby c.Name
                        select new { c.ID, c.Name };
            return found;
        }

        public object GetStates(string countryId)
        {
            RenewContext();
            // A countryId that matches no row gives an empty sequence rather than an error.
            var found = from s in Context.aspnet_State
                        where s.CountryID == countryId
                        orderby s.Name
                        select new { s.ID, s.Name };
            return found;
        }

        public object GetUsers()
        {
            RenewContext();
            var found = from u in Context.aspnet_UserPersonalInfo
                        select new { Id = u.UserId, Name = u.Firstname + " " + u.Lastname };
            return found;
        }
    }
}
