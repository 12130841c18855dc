/*
 * Serves news data as JSON: the list of sources and sections, headline searches over a chosen date
 * range, preset headline windows, and hit counting. It does not derive from ServiceBase, so each
 * operation writes its own Cache-Control header and JSON content type. Each one then calls the
 * shared INewsDao and wraps the result in a JSON-serialized ServiceResponse. Exceptions become the
 * result of Utility.GetErrorResponse; in SearchNewsHeadlines, validation errors raised as
 * ApplicationException also copy their message into FriendlyErrorMessage.
 */
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Core.DTO;
using Rentetia.Portal.Data;
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Rentetia.Portal.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class NewsService : INewsService
    {
        private INewsDao _newsDao;

        public NewsService()
        {
            _newsDao = new NewsDao();
        }

        public String GetNewsSources()
        {
            var response = new ServiceResponse();

            try
            {
                // Sources are cached for 1000 seconds; the other operations here use a max-age of
                // 1 second.
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1000));
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                response.Payload = _newsDao.GetNewsSourcesJSON();
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response); 
        }

        public String GetNewsSection()
        {
            var response = new ServiceResponse();

            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                response.IsSuccess = true;
                response.Payload = _newsDao.GetNewsSectionJSON();
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }

        public void HitUpdate(string id)
        {
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                // Convert.ToInt32 turns a null id into 0 and throws on non-numeric text. That
                // exception and any DAO error are swallowed, so a hit update never reports
                // failure.
                _newsDao.HitUpdate(Convert.ToInt32(id));                
            }
            catch (Exception) {}
        }
        
        public String SearchNewsHeadlines(NewsSearchRequest request)
        {
            var response = new ServiceResponse();

            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                var headlines = new List<object>();
                // With no sources, the dates are never checked and an empty list is returned as a
                // success.
                if (request.newsSources != null)
                {
                    // Dates are parsed with DateTime.Parse under the current culture; text that
                    // cannot be parsed raises FormatException, which the general catch handles
                    // without a friendly message.
                    if (DateTime.Parse(request.startDate) > DateTime.Parse(request.endDate))
                    {
                        throw new ApplicationException("The start date cannot be more than the end date. Please correct and search again.");
                    }
                    // The span runs from the parsed start date to the parsed end date, so dates
                    // ten days apart pass and eleven fail; a span even slightly over 10 days also
                    // fails.
                    if (DateTime.Parse(request.endDate).Subtract(DateTime.Parse(request.startDate)).TotalDays > 10)
                    {
                        throw new ApplicationException("Choose a date range of 10 days or less. Please correct and search again.");
                    }

                    foreach (var newsSource in request.newsSources)
                    {
                        int totalRecords;

                        // The text "null" means no search value. The change is made on the request
                        // object itself, so it also holds for the sources after this one.
                        if (request.searchValue == "null")
                        {
                            request.searchValue = null;
                        }

                        // Each source adds one entry, so the payload follows the order of
                        // request.newsSources. AddDays(1).AddTicks(-1) moves the end to the last
                        // tick of its day, e.g. a midnight end becomes 23:59:59.9999999 of that
                        // same day. totalRecords is not used.
                        headlines.Add(_newsDao.SearchNewsFeeds(request.section, newsSource,
                                                               100, request.searchValue, 1, DateTime.Parse(request.startDate), DateTime.Parse(request.endDate).AddDays(1).AddTicks(-1),
                                                               request.sortBy, out totalRecords));
                    }
                }
                
                response.IsSuccess = true;
                response.Payload = headlines;
            }
            catch (ApplicationException x)
            {
                // ApplicationException is caught before Exception, so only the two range messages
                // reach the user as FriendlyErrorMessage.
                response = Utility.GetErrorResponse(x);
                response.FriendlyErrorMessage = x.Message;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }

        public String GetNewsHeadlines(int sourceId, HeadlinesType type, NewsSortBy sortBy)
        {
            DateTime startDate;
            DateTime endDate;

            var response = new ServiceResponse();

            try
            {
                // Windows are built from the UTC calendar date and run from 23:59:59 of one day to
                // 23:59:59 of another. todaysHeadlines and the default span yesterday to today,
                // topIn24Hours the day before yesterday to yesterday, and topInWeek seven days
                // back to today.
                switch (type)
                {
                    case HeadlinesType.todaysHeadlines:   
                        startDate = new DateTime(DateTime.Now.ToUniversalTime().AddDays(-1).Year, DateTime.Now.ToUniversalTime().AddDays(-1).Month, DateTime.Now.ToUniversalTime().AddDays(-1).Day, 23, 59, 59);
                        endDate = new DateTime(DateTime.Now.ToUniversalTime().Year, DateTime.Now.ToUniversalTime().Month, DateTime.Now.ToUniversalTime().Day, 23, 59, 59);
                        break;

                    case HeadlinesType.topIn24Hours:
                        startDate = new DateTime(DateTime.Now.ToUniversalTime().AddDays(-2).Year, DateTime.Now.ToUniversalTime().AddDays(-2).Month, DateTime.Now.ToUniversalTime().AddDays(-2).Day, 23, 59, 59);
                        endDate = new DateTime(DateTime.Now.ToUniversalTime().AddDays(-1).Year, DateTime.Now.ToUniversalTime().AddDays(-1).Month, DateTime.Now.ToUniversalTime().AddDays(-1).Day, 23, 59, 59);
                        break;

                    case HeadlinesType.topInWeek:
                        startDate = new DateTime(DateTime.Now.ToUniversalTime().AddDays(-7).Year, DateTime.Now.ToUniversalTime().AddDays(-7).Month, DateTime.Now.ToUniversalTime().AddDays(-7).Day, 23, 59, 59);
                        endDate = new DateTime(DateTime.Now.ToUniversalTime().Year, DateTime.Now.ToUniversalTime().Month, DateTime.Now.ToUniversalTime().Day, 23, 59, 59);
                        break;

                    default:    //Default to today's news
                        startDate = new DateTime(DateTime.Now.ToUniversalTime().AddDays(-1).Year, DateTime.Now.ToUniversalTime().AddDays(-1).Month, DateTime.Now.ToUniversalTime().AddDays(-1).Day, 23, 59, 59);
                        endDate = new DateTime(DateTime.Now.ToUniversalTime().Year, DateTime.Now.ToUniversalTime().Month, DateTime.Now.ToUniversalTime().Day, 23, 59, 59);
                        break;
                }
                
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

                // The source id, the window and sortBy go to the DAO, and its result becomes the
                // payload unchanged.
                response.Payload = _newsDao.GetNewsFeeds(sourceId, startDate, endDate, sortBy);

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }
    }
}
