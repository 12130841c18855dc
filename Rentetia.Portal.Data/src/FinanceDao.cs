/*
 * Reads finance accounts and their transactions for JSON output, calling RenewContext before each
 * query and returning materialized lists of anonymous objects. Accounts are sorted by name.
 * Transactions for one account come newest first by creation time, either all of them or only
 * those inside a creation-date window.
 */
using System;
using System.Linq;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;

namespace Rentetia.Portal.Data {
	public class FinanceDao : BaseDao, IFinanceDao {
		#region Constructors

		public FinanceDao() { }

		public FinanceDao(string connectionString) : base(connectionString) { }

		#endregion Constructors

		#region Getters

		public object GetAccountsJSON() {
			RenewContext();

			var accounts = from a in Context.FinanceAccount
						   orderby a.AccountName
						   select new {
							   a.ID,
							   a.AccountName,
							   a.Notes
						   };

			// ToList runs the query here, so callers receive a filled list rather than a query
			// bound to the context.
			return accounts.ToList();
		}

		public object GetTransactionsJSON(string accountId) {
			RenewContext();

			// new Guid throws for a null or malformed id, before any query runs.
			var financeId = new Guid(accountId);

			var transactions = 
				from t in
					(from t in Context.FinanceTransaction.Include("FinanceTransaction").Include("FinanceCategory")
					 where t.FinanceAccount.ID == financeId
					 orderby t.DateCreated descending
					 select t)
				select new {
					t.ID,
					t.Date,
					t.DateCreated,
					t.DateUpdated,
					t.Amount,
					t.Description,
					Name = t.FinanceCategory.Name,
					t.Notes,
					t.Reconciled,
					t.Suspect,
					t.UserCreated,
					t.UserUpdated
				};

			return transactions.ToList();
		}

		public object GetTransactionsByDateJSON(string accountId, DateTime startDate, DateTime endDate) {
			RenewContext();

			var financeId = new Guid(accountId);

			var transactions =
				from t in
					(from t in Context.FinanceTransaction
					 where t.FinanceAccount.ID == financeId
						&& t.DateCreated >= startDate && t.DateCreated <= endDate
					 orderby t.DateCreated descending
					 select t)
				select new {
					t.ID,
					t.Date,
					t.DateCreated,
					t.DateUpdated,
					t.Amount,
					t.Description,
					Name = t.FinanceCategory.Name,
					t.Notes,
					t.Reconciled,
					t.Suspect,
					t.UserCreated,
					t.UserUpdated
				};

			return transactions.ToList();
		}
		#endregion Getters
	}
}
