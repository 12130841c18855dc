/*
 * Signs users in and out and serves the signed-in landing page. A posted log-on is checked by the
 * membership provider; on success the forms-authentication wrapper issues the cookie and the user
 * is redirected onward, by default to MySite. The parameterless constructor wires in the default
 * wrapper and the configured provider; the other lets a caller supply both.
 */
using System.Web.Mvc;
using System.Web.Security;
using System.Web.UI;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Controllers
{
    [OutputCache(Location = OutputCacheLocation.None)]
    [HandleError]
    public class AccountController : Controller
    {
        public IFormsAuthentication FormsAuth { get; private set; }
        public MembershipProvider Provider { get; private set; }

        public AccountController()
            : this(new FormsAuthenticationService(), Membership.Provider)
        {
        }

        public AccountController(IFormsAuthentication formsAuth, MembershipProvider provider)
        {
            FormsAuth = formsAuth;
            Provider = provider;
        }

        public ActionResult LogOn()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LogOn(string userName, string password, bool? rememberMe, string returnUrl)
        {
            // Empty credentials fail without asking the provider, and every failure shows one
            // form-level message under the "_FORM" key.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password) || !Provider.ValidateUser(userName, password))
            {
                ModelState.AddModelError("_FORM", "The user name or password provided is incorrect.");
                return View();
            }

            // A missing rememberMe value counts as false, so the cookie is not persistent.
            FormsAuth.SetAuthCookie(userName, rememberMe ?? false);

            // Only a return URL on this site is followed.
            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("MySite");
        }

        public ActionResult LogOff()
        {
            FormsAuth.SignOut();
            return RedirectToAction("LogOn");
        }

        [Authorize]
        public ActionResult MySite()
        {
            ViewData["Title"] = UtilityDao.Instance.GetConfig(Constants.APPLICATION, "ApplicationName") + " - My Site";
            return View("MySite");
        }
    }
}
