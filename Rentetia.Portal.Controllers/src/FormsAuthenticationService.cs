/*
 * Forwards sign-in and sign-out unchanged to the static FormsAuthentication API, letting
 * AccountController depend on IFormsAuthentication and take another implementation through its
 * second constructor.
 */
using System.Web.Security;

namespace Rentetia.Portal.Controllers
{
    /// <summary>
    /// IFormsAuthentication over ASP.NET forms authentication.
    /// </summary>
    public class FormsAuthenticationService : IFormsAuthentication
    {
        public void SetAuthCookie(string userName, bool createPersistentCookie)
        {
            FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
        }

        public void SignOut()
        {
            FormsAuthentication.SignOut();
        }
    }
}
