#region Class Summary
// Class: BaseDao.cs
// Description: Provides core functionality for DAO classes.
#endregion
#region Using Declaraction
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Rentetia.Portal.Core;
#endregion
namespace Rentetia.Portal.Data
{
	public class BaseDao
	{
		//Data access context object to the database.
		private PORTAL_Entities _context = null;
		private string _connectionString = string.Empty;

		protected BaseDao()
		{
			//Initialise connection.
			_context = new PORTAL_Entities();
		}
		/// <summary>
		/// The string is kept so RenewContext builds every later context against the same database.
		/// </summary>
		protected BaseDao(string connectionString)
		{
			_connectionString = connectionString;
			_context = new PORTAL_Entities(_connectionString);
		}
		//Readonly accessor to the context object.
		protected PORTAL_Entities Context
		{
			get { return _context; }
		}
		/// <summary>
		/// Force a fresh Entity Framework context.
		/// </summary>
		protected void RenewContext()
		{
			// With no string given, the connection named PORTAL_Entities is read from
			// configuration once and reused by later renewals.
			if (_connectionString == string.Empty)
			{
				_connectionString = ConfigurationManager.ConnectionStrings["PORTAL_Entities"].ConnectionString;
				_context = new PORTAL_Entities(_connectionString);
			}
			_context = new PORTAL_Entities(_connectionString);
		}
		/// <summary>
		/// Clear cache from Entity Framework.
		/// </summary>
		protected void ClearCache()
		{
			// Invoked by reflection, non-public members included; throws MissingMethodException if
			// the context type has no ClearCache member.
			_context.GetType().InvokeMember("ClearCache",
												   BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
												   BindingFlags.InvokeMethod, null, _context, null);
		}
	}
}
