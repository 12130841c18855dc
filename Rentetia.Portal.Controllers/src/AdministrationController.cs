/*
 * Serves the administration landing page to users in the administrator role, and output caching is
 * turned off so responses are not cached. All three constructors fill the same three data-access
 * fields, from default instances, injected ones or a connection string. Index does not use those
 * fields: it reads the application name through the shared UtilityDao.Instance.
 */
using System.Web.Mvc;
using System.Web.UI;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Controllers
{
    [OutputCache(Location = OutputCacheLocation.None)]
    [HandleError]
    public class AdministrationController : Controller
    {
        private readonly ISecurityDao _securityDao;
        private readonly ILookupDao _lookUpDao;
        private readonly IUtilityDao _utility;

        public AdministrationController()
        {
            _securityDao = new SecurityDao();
            _lookUpDao = new LookupDao();
            _utility = new UtilityDao();
        }

        public AdministrationController(ISecurityDao securityDao, ILookupDao lookupDao, IUtilityDao utilityDao)
        {
            _securityDao = securityDao;
            _lookUpDao = lookupDao;
            _utility = utilityDao;
        }

        public AdministrationController(string connectionString)
        {
            _lookUpDao = new LookupDao(connectionString);
            _securityDao = new SecurityDao(connectionString);
            _utility = new UtilityDao(connectionString);
        }



        #region Administration

        [Authorize(Roles = "administrator")]
        public ActionResult Index()
        {
            // The title and the message are built from the same config value, which is fetched
            // twice; a name of Portal gives the title Portal - Administration and the message
            // Welcome to Portal!
            ViewData["Title"] = UtilityDao.Instance.GetConfig(Constants.APPLICATION, "ApplicationName") +
                                " - Administration";

            ViewData["Message"] = "Welcome to " + UtilityDao.Instance.GetConfig(Constants.APPLICATION, "ApplicationName") + "!";

            return View();
        }

        #endregion Administration
    }
}
