/*
 * Builds AccountController instances over Rhino Mocks strict fakes of the security, lookup and
 * utility DAOs, and checks that Update with all-null arguments renders the "Change" view. Each
 * Create helper makes its own MockRepository, records canned returns for a fixed set of calls with
 * arguments ignored, and switches the fake to replay before handing it over. The static Get
 * helpers supply those canned values, mostly one-item lists of default entities. A
 * TestControllerBuilder, renewed in Setup before each test, gives the controller a fake HTTP
 * context when InitializeController runs.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MvcContrib.TestHelper;
using NUnit.Framework;
using Rhino.Mocks;
using Rentetia.Portal.Controllers;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Core;

namespace Rentetia.Portal.Tests.Rentetia.Portal.Controllers
{
	[TestFixture]
	public class AccountControllerTests
	{
		TestControllerBuilder _testController;

		[SetUp]
		public void Setup()
		{
			_testController = new TestControllerBuilder();
		}

		/// <summary>
		/// Only constructs and initializes the controller, so it passes as long as neither step
		/// throws.
		/// </summary>
		[Test]
		public void CanRegister()
		{
			AccountController controller = new AccountController(CreateMockSecurityDao(), CreateMockLookupDao(), CreateMockUtilityDao(), null);
			_testController.InitializeController(controller);
		}
		[Test]
		public void CanUpdate()
		{
			AccountController controller = new AccountController(CreateMockSecurityDao(), CreateMockLookupDao(), CreateMockUtilityDao(), null);
			_testController.InitializeController(controller);
			// Each of the fifteen arguments is null; the cast and the MvcContrib assertions throw
			// unless the action returns a view result named "Change".
			ViewResult result = (ViewResult)controller.Update(null,null, null, null, null, null, null, null, null, null, null, null, null, null,  null)
				.AssertViewRendered()
				.ForView("Change");
		}

		static ISecurityDao CreateMockSecurityDao()
		{
			MockRepository mocks = new MockRepository();
			// A strict mock throws on any call that was not recorded; IgnoreArguments turns
			// Guid.Empty into a placeholder that matches any argument.
			ISecurityDao DAO = mocks.StrictMock<ISecurityDao>();
			Expect.Call(DAO.GetPersonalInfo(Guid.Empty)).IgnoreArguments().Return(GetPersonalInfo());
			Expect.Call(DAO.GetEmailPref(Guid.Empty)).IgnoreArguments().Return(GetEmailPref());
			// Replay must follow the expectations, because calls made before it are taken as
			// recordings rather than served with the canned returns.
			mocks.Replay(DAO);
			return DAO;
		}

		static ILookupDao CreateMockLookupDao()
		{
			MockRepository mocks = new MockRepository();
			ILookupDao DAO = mocks.StrictMock<ILookupDao>();
			Expect.Call(DAO.GetCountries()).IgnoreArguments().Return(GetCountries());
			Expect.Call(DAO.GetStates(null)).IgnoreArguments().Return(GetStates());
			mocks.Replay(DAO);
			return DAO;
		}
		static IUtilityDao CreateMockUtilityDao()
		{
			MockRepository mocks = new MockRepository();
			IUtilityDao DAO = mocks.StrictMock<IUtilityDao>();
			Expect.Call(DAO.GetConfig(null, null)).IgnoreArguments().Return(GetConfig());
			Expect.Call(DAO.GetConfigBySection(null, null)).IgnoreArguments().Return(GetConfigBySection());
			Expect.Call(DAO.GetFromEmailTemplate(null)).IgnoreArguments().Return(GetFromEmailTemplate());
			// The 10 is ignored like every other recorded argument here.
			Expect.Call(DAO.GetUnprocessedEmails(10)).IgnoreArguments().Return(GetUnProcessedEmails());
			mocks.Replay(DAO);
			return DAO;
		}
		static List<system_Email> GetUnProcessedEmails()
		{
			List<system_Email> emails = new List<system_Email>();
			emails.Add(new system_Email());
			return emails;
		}
		static string GetFromEmailTemplate()
		{
			// Holds one {0} placeholder for a single format argument.
			return "Welcome {0}.";
		}
		static List<system_Configuration> GetConfigBySection()
		{
			List<system_Configuration> config = new List<system_Configuration>();
			config.Add(new system_Configuration());
			return config;
		}
		static string GetConfig()
		{
			return "test";
		}
		static aspnet_UserPersonalInfo GetPersonalInfo()
		{
			aspnet_UserPersonalInfo u = new aspnet_UserPersonalInfo();
			u.Country = "Australia";
			u.DateCreated = System.DateTime.Now;
			u.DateOfBirth = System.DateTime.Now;
			u.DateUpdated = System.DateTime.Now;
			u.Firstname = "Jane";
			u.Lastname = "Doe";
			u.Sex = "M";
			u.State = "VIC";
			return u;
		}
		static aspnet_UserEmailPreference GetEmailPref()
		{
			return new aspnet_UserEmailPreference();
		}
		static List<aspnet_Country> GetCountries()
		{
			List<aspnet_Country> countries = new List<aspnet_Country>();
			countries.Add(new aspnet_Country());
			return countries;
		}
		static List<aspnet_State> GetStates()
		{
			List<aspnet_State> states = new List<aspnet_State>();
			states.Add(new aspnet_State());
			return states;
		}
	}
}
