using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Security;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DTO;

namespace Rentetia.Portal.Services
{
    public class ServiceBase
    {
        protected void SetCache()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1000));
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
        }

        protected void SetCache(int cacheTimeout)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", cacheTimeout));
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
        }

        /// <summary>
        /// The name of the member signed in by the request's forms authentication cookie; null when
        /// there is none. Mono runs operations without an HttpContext, so the cookie is read from the
        /// request itself.
        /// </summary>
        protected string SignedInUserName()
        {
            var cookies = WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.Cookie] ?? string.Empty;
            foreach (var cookie in cookies.Split(';'))
            {
                var pair = cookie.Trim().Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0] == FormsAuthentication.FormsCookieName)
                {
                    var ticket = FormsAuthentication.Decrypt(pair[1]);
                    return ticket == null || ticket.Expired ? null : ticket.Name;
                }
            }
            return null;
        }
    }
}
