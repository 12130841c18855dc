/*
 * Renders the test Index view, named explicitly; the controller keeps no state, and output caching
 * is turned off while HandleError deals with errors.
 */
using System;
using System.Web.Mvc;
using System.Web.UI;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Controllers
{
    [HandleError]
    [OutputCache(Location = OutputCacheLocation.None)]
    public class TestController : Controller
    {


        public TestController()
        {
        }

        //
        // GET: /Test/

        public ActionResult Index()
        {
            return View("Index");
        }
       

    }
}
