/*
 * Declares read access to accounts and their transactions, all or within a date range, each
 * returned untyped.
 */
namespace Rentetia.Portal.Core.DataInterfaces
{
    using System;
    using Rentetia.Portal.Core.DTO;

    public interface IFinanceDao
    {
        object GetAccountsJSON();
        object GetTransactionsJSON(string accountId);
        object GetTransactionsByDateJSON(string accountId, DateTime startDate, DateTime endDate);
    }
}
