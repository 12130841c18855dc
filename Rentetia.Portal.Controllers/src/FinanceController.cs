/*
 * Renders the finance Index view, named explicitly, for every request; the controller keeps no
 * state and output caching is turned off.
 */
using System;
using System.Web.Mvc;
using System.Web.UI;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Controllers
{
    [HandleError]
    [OutputCache(Location = OutputCacheLocation.None)]
    public class FinanceController : Controller
    {

        public FinanceController()
        {
        }

        //
        // GET: /Finance/Index

        public ActionResult Index()
        {

           return View("Index");
        }
    }
}
