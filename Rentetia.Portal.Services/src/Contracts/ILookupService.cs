using System.ServiceModel;
using System.ServiceModel.Web;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// Lookup lists: countries, states of a country and members, as JSON text.
    /// </summary>
    [ServiceContract]
    public interface ILookupService
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetCountries();

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetStates(string countryId);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetUsers();
    }
}
