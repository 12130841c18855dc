/*
 * Serves account and transaction data as JSON strings over a WCF web endpoint. Each operation sets
 * caching and content-type headers on the current web response, asks the finance DAO for data, and
 * wraps the result in a ServiceResponse envelope that Json.NET serializes. Exceptions inside the
 * try become an error envelope from Utility.GetErrorResponse, so the caller gets a JSON string
 * rather than a WCF fault. The two hosting helpers at the end give WCF a plain ServiceHost bound
 * to a single base address.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Core.DTO;
using Rentetia.Portal.Data;


namespace Rentetia.Portal.Services
{
    /// <summary>
    /// One instance with single concurrency means every request is served by the same object one
    /// call at a time, so _financeDao is shared by all callers for the service's lifetime.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class FinanceService : IFinanceService
    {
        private IFinanceDao _financeDao;

        public FinanceService()
        {
            _financeDao = new FinanceDao();
        }

        #region IFinanceService Members

        public string GetAccounts()
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                // max-age=1 lets clients or proxies reuse the answer for one second only, and
                // must-revalidate forbids serving it stale after that. A null
                // WebOperationContext.Current throws NullReferenceException, which lands in the
                // catch below.
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                response.Payload = this._financeDao.GetAccountsJSON();


            }
            catch (Exception ex)
            {

                // Replaces the whole envelope, so the IsSuccess value set above is dropped;
                // headers already added stay on the response.
                response = Utility.GetErrorResponse(ex);
            }


            // Serialization is outside the try, so a failure here reaches WCF as an exception
            // instead of an error envelope.
            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }

        public string GetTransactions(string accountId)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                response.Payload = this._financeDao.GetTransactionsJSON(accountId);


            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }


            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }

        public string GetTransactionsByDate(string accountId, DateTime startDate, DateTime endDate)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                // Unlike the other two operations, this answer may be cached for 1000 seconds,
                // about 17 minutes.
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1000));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                response.Payload = this._financeDao.GetTransactionsByDateJSON(accountId, startDate, endDate);


            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }


            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }

        #endregion
    }


    internal class CustomHostFactory : WebScriptServiceHostFactory
    {
        /// <summary>
        /// Only the first base address is used; an empty array throws IndexOutOfRangeException.
        /// </summary>
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            return new CustomHost(serviceType, baseAddresses[0]);
        }
    }

    internal class CustomHost : ServiceHost
    {
        public CustomHost(Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
        }

        /// <summary>
        /// Hook that runs while WCF reads the configuration; it adds nothing beyond the base
        /// behavior.
        /// </summary>
        protected override void ApplyConfiguration()
        {
            base.ApplyConfiguration();
        }
    }
}
