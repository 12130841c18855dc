using System.ServiceModel;
using System.ServiceModel.Web;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DTO;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// News sources, sections and headlines, as JSON text; a search request travels as a JSON body.
    /// </summary>
    [ServiceContract]
    public interface INewsService
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetNewsSources();

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetNewsSection();

        // One-way: Mono's WCF fails writing an empty reply.
        [OperationContract(IsOneWay = true)]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        void HitUpdate(string id);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        string SearchNewsHeadlines(NewsSearchRequest request);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        string GetNewsHeadlines(int sourceId, HeadlinesType type, NewsSortBy sortBy);
    }
}
