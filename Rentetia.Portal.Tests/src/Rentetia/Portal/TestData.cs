using System;
using System.Configuration;
using System.Web.Security;
using Npgsql;
using NUnit.Framework;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Tests
{
	/// <summary>
	/// Puts in the rows the first tests read: the member "jane" with her personal details, and
	/// news source 1.
	/// </summary>
	[SetUpFixture]
	public class TestData
	{
		[SetUp]
		public void CreateTestData()
		{
			if (Membership.GetUser("jane") == null)
			{
				var jane = Membership.CreateUser("jane", "jane-secret", "jane@rentetia.example");
				new SecurityDao().CreatePersonalInfo((Guid)jane.ProviderUserKey, "Jane", "Doe", "Janey", null, "F", null, null,
					"AU", "VIC", 3000, null, true, false);
			}
			Sql("INSERT INTO NewsSource VALUES (1, 'Test source') ON CONFLICT DO NOTHING");
		}

		/// <summary>
		/// Runs SQL on the portal database, @p0, @p1... being the values given; returns the first
		/// value of the first row.
		/// </summary>
		public static object Sql(string sql, params object[] values)
		{
			using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ApplicationServices"].ConnectionString))
			using (var command = new NpgsqlCommand(sql, connection))
			{
				connection.Open();
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
				return command.ExecuteScalar();
			}
		}
	}
}
