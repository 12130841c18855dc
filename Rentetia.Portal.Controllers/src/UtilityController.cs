using System.Linq;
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
            // Only the settings of the "Application" group are public; the SMTP account and the
            // rest stay on the server.
            var config = _utility.GetConfigBySection(Constants.APPLICATION, "Application").FirstOrDefault(c => c.Name == name);
            return config == null ? string.Empty : config.Value;
        }

    }
}
