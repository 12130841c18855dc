/*
 * Renders the news wall page with a title built from the configured application name, with output
 * caching turned off.
 */
using System.Web.Mvc;
using System.Web.UI;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Controllers
{
    [OutputCache(Location = OutputCacheLocation.None)]
    [HandleError]
    public class NewsController : Controller
    {

        public NewsController()
        {
            
        }


        public ActionResult Wall(string textBox1)
        {
            ViewData["Title"] = UtilityDao.Instance.GetConfig(Constants.APPLICATION, "ApplicationName") + " - News Page";

            // Both branches return the same Wall view, so the request method does not change the
            // response.
            if (Request.HttpMethod == "GET")
            {


                return View("Wall");
            }
            
            
            return View("Wall");
        }


    }
}
