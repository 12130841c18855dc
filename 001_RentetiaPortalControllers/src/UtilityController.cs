using System.Web.Mvc;
using System.Web.UI;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Controllers
{
    [OutputCache(Location = OutputCacheLocation.None)]
    [HandleError]
    public class UtilityController : Controller
    {
        private readonly IUtilityDao _utility;

        public UtilityController()
        {
            _utility = new UtilityDao();
        }

        public UtilityController(string connectionString)
        {
            _utility = new UtilityDao(connectionString);
        }
        
        //
        // GET: /Utility/GetConfigValue?name=MarketingEmail

        public string GetConfigValue(string name)
        {
            return _utility.GetConfig(Constants.APPLICATION, name);
        }

    }
}
