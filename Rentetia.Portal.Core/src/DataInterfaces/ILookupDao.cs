/*
 * Declares lookups for countries, a country's states and users, each returned untyped.
 */
namespace Rentetia.Portal.Core.DataInterfaces
{
    public interface ILookupDao
    {
        object GetCountries();
        object GetStates(string countryId);
        object GetUsers();
    }
}
