
/*
 * Declares an ASP.NET MVC view page whose empty constructor adds nothing to ViewPage.
 */
namespace Rentetia.Portal.Web.Views.Account {
    public class MySite : System.Web.Mvc.ViewPage {
        public MySite() {
        }
    }
}
