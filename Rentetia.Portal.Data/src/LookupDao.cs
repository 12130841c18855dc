/*
 * Builds lookup lists of id and name pairs for countries, states of one country and users, each a
 * LINQ query over the Context inherited from BaseDao after RenewContext. Each query is returned
 * unexecuted as an object, so it runs when the caller enumerates it.
 */
using System.Linq;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;

namespace Rentetia.Portal.Data
{
    public class LookupDao : BaseDao, ILookupDao
    {
        public LookupDao() { }

        public LookupDao(string connectionString)
            : base(connectionString) { }

        public object GetCountries()
        {
            RenewContext();

            var countries = from c in Context.aspnet_Country
                            orderby c.Name
                            select new { ID = c.ID, Name = c.Name };

            return countries;
        }

        public object GetStates(string countryId)
        {
            RenewContext();

            // Only states whose CountryID equals countryId are kept, sorted by name.
            var states = from s in Context.aspnet_State
                         where s.CountryID == countryId
                         orderby s.Name
                         select new { ID = s.ID, Name = s.Name };

            return states;
        }

        public object GetUsers()
        {
            RenewContext();

            var users = from u in Context.aspnet_UserPersonalInfo
                        select new { Id = u.UserId, Name = u.Firstname + " " + u.Lastname };

            return users;
        }
    }
}
