/*
 * Declares setting a sign-in cookie, which can be persistent, and signing out.
 */
namespace Rentetia.Portal.Controllers
{
    public interface IFormsAuthentication
    {
        void SetAuthCookie(string userName, bool createPersistentCookie);
        void SignOut();
    }
}
