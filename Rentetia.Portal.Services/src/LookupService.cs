/*
 * Serves lookup lists (countries, the states of a country, and users) as JSON strings from a WCF
 * web endpoint. Each operation follows the same sequence: set a one-second must-revalidate
 * Cache-Control header and a UTF-8 JSON content type on the current web response, fetch from the
 * lookup DAO, then wrap the result in a ServiceResponse envelope that Json.NET serializes.
 * Exceptions inside the try become an error envelope from Utility.GetErrorResponse instead of a
 * WCF fault.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Core.DTO;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// A single instance with single concurrency means all requests share one object and one
    /// _lookupDao, and are handled one at a time.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class LookupService : ILookupService
    {
       private ILookupDao _lookupDao;

       public LookupService()
        {
            this._lookupDao = new LookupDao();
        }

        #region ILookupService Members
        public string GetCountries()
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                response.Payload = this._lookupDao.GetCountries();
            }
            catch (Exception ex)
            {
                // The error envelope replaces the success one entirely, so the IsSuccess value set
                // above does not carry into it.
                response = Utility.GetErrorResponse(ex);
            }

            // Serialization sits outside the try, so a failure here reaches WCF as an exception
            // rather than as an envelope.
            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string GetStates(string countryId)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                // countryId is passed on unchanged and is not checked here, so any exception the
                // DAO raises for it comes back as an error envelope.
                response.Payload = this._lookupDao.GetStates(countryId);
            }
            catch (Exception ex)
            {
                response = Utility.GetErrorResponse(ex);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string GetUsers()
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                response.Payload = this._lookupDao.GetUsers();
            }
            catch (Exception ex)
            {
                response = Utility.GetErrorResponse(ex);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }

        #endregion
    }
}
