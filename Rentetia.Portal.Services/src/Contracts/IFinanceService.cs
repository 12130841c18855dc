/*
 * Declares read-only finance operations as HTTP GETs that answer with JSON text: the accounts, and
 * one account's transactions, either all of them or only those between two dates bound from the
 * query string.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// Finance accounts and their transactions, as JSON text.
    /// </summary>
    [ServiceContract]
    public interface IFinanceService
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetAccounts();

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetTransactions(string accountId);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetTransactionsByDate(string accountId, DateTime startDate, DateTime endDate);
    }
}
