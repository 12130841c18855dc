using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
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
    }
}
