/*
 * Serves portal pages, widget definitions and the widget instances on a page through
 * JSON-returning WCF web operations. Every operation sets the same one-second Cache-Control header
 * and JSON content type, calls the widget DAO, and wraps the outcome in a ServiceResponse that
 * Json.NET serializes. Exceptions inside the try, including bad GUID or number text and nulls from
 * the DAO, become an error envelope. Entities are projected into anonymous objects so that only
 * the listed properties reach the JSON, and some page fields are sent blank. There is no
 * ServiceBehavior attribute, so WCF's default instancing applies here, unlike in the lookup and
 * finance services.
 */
using System;
using System.Collections;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Core.DTO;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Services
{
    public class WidgetService : IWidgetService
    {
        private IWidgetDao _widgetDao;

        public WidgetService()
        {
            _widgetDao = new WidgetDao();
        }

        #region IWidgetService Members
        public string LoadWidgets()
        {
            ServiceResponse response = new ServiceResponse();
            

            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                // The DAO result goes into Payload as it is, with no projection, so Json.NET
                // serializes every public property it exposes.
                var widgets = _widgetDao.SelectWidgets();
                response.IsSuccess = true;
                response.Payload = widgets;
            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }


            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string CreateWidget(string name, string url, string desc, int version, string author, bool isDefault,
            string body, string defaultState, string icon, int orderNo, string userCreated)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                // All eleven arguments go straight to the DAO without checks, and whatever it
                // returns becomes the payload.
                var id = _widgetDao.CreateWidget(name, url, desc, version, author, isDefault,
                    body, defaultState, icon, orderNo, userCreated);
                response.IsSuccess = true;
                response.Payload = id;
            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string SelectWidget(Guid? id, string name)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                // If the DAO returns null, reading widget.ID throws NullReferenceException, which
                // the catch turns into an error envelope.
                var widget = _widgetDao.SelectWidget(id, name);
                response.IsSuccess = true;
                // The projection keeps these sixteen properties, so any other properties of the
                // widget entity are left out of the JSON.
                response.Payload = new { widget.ID, widget.Name, widget.OrderNo, widget.IsDefault, widget.Icon, widget.Author, widget.Body, widget.DateCreated, widget.DateUpdated, widget.DefaultState, widget.Description, widget.Timestamp, widget.Url, widget.UserCreated, widget.UserUpdated, widget.VersionNo };
            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string SelectPages(string username)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                var pages = _widgetDao.SelectPages(username);
                response.IsSuccess = true;
                ArrayList pageList = new ArrayList();
                // A null result from the DAO yields an empty list, so the payload serializes as []
                // rather than null.
                if (pages != null) 
                {
                    foreach (var page in pages)
                    {
                        // Description and Banner are always sent as empty strings, whatever the
                        // page holds; the other fields are copied.
                        pageList.Add(new { page.ID, page.DateCreated, page.DateUpdated, Description = string.Empty, page.Title, page.UserCreated, page.UserId, page.UserUpdated, page.VersionNo, Banner = string.Empty });    
                    }
                }
                
                response.Payload = pageList;
            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string SelectWidgets(string pageId)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                // pageId must be GUID text; otherwise the Guid constructor throws FormatException
                // and the caller gets an error envelope.
                var widgetinstances = _widgetDao.SelectWidgets(new Guid(pageId));
                response.IsSuccess = true;
                ArrayList instanceList = new ArrayList();
                // Unlike SelectPages there is no null check here, so a null result throws at this
                // line and becomes an error envelope.
                foreach (var wi in widgetinstances)
                {
                    // Each instance is flattened, with its widget definition nested under
                    // ui_Widget. The nested object leaves out IsDefault, Icon, OrderNo and
                    // Timestamp, which SelectWidget does return, and a null ui_Widget throws here.
                    instanceList.Add(new { wi.Id, wi.ColumnNo, wi.DateCreated, wi.DateUpdated,wi.Expanded, wi.OrderNo, wi.State,wi.Title,wi.UserCreated,wi.UserUpdated,wi.VersionNo, 
                    ui_Widget = new { wi.ui_Widget.ID, wi.ui_Widget.Author, wi.ui_Widget.Body,wi.ui_Widget.DateCreated,wi.ui_Widget.DateUpdated,wi.ui_Widget.DefaultState,wi.ui_Widget.Description,wi.ui_Widget.Name,wi.ui_Widget.Url,wi.ui_Widget.UserCreated,wi.ui_Widget.UserUpdated,wi.ui_Widget.VersionNo}});
                }
                response.Payload = instanceList;
                
            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }

        public string SelectPage(string title, string username)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                var page = _widgetDao.SelectPage(title, username);
                response.IsSuccess = true;
                // Banner is always an empty string and Timestamp is not included, unlike in
                // CreatePage. A null page from the DAO throws here and becomes an error envelope.
                response.Payload = new { page.ID, page.DateCreated, page.DateUpdated, Banner = string.Empty,page.Title,page.UserCreated, page.UserId,page.UserUpdated, page.VersionNo };

            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }


            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string CreatePage(string title, string username, int layoutType)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                // The third argument is fixed at 1, and username is passed both as the second and
                // as the last argument.
                var page = _widgetDao.CreatePage(title, username,1, layoutType, username);
                response.IsSuccess = true;
                // The new page is projected with Timestamp included and Banner left blank.
                response.Payload = new { page.ID, page.DateCreated, page.DateUpdated, page.Title, page.Timestamp, Banner = string.Empty, page.UserCreated, page.UserId, page.UserUpdated, page.VersionNo };

            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }


            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        public string DeletePage(string pageId)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                // No payload is set, so a successful delete returns an envelope whose Payload
                // keeps its default value.
                _widgetDao.DeletePage(new Guid(pageId));
                response.IsSuccess = true;

            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }


            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }

        public string EditPage(string pageId, string title, string username,string layoutId)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.CacheControl, string.Format("max-age={0}, must-revalidate", 1));

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                // Convert.ToInt32 turns a null layoutId into 0 but throws FormatException for
                // non-numeric text, just as the Guid constructor does for a bad pageId; in either
                // case the caller gets an error envelope.
                _widgetDao.UpdatePage(new Guid(pageId), title, username, Convert.ToInt32(layoutId));
                // As in DeletePage, a successful update carries no payload.
                response.IsSuccess = true;
            }
            catch (Exception ex)
            {

                response = Utility.GetErrorResponse(ex);
            }


            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        #endregion
    }
}
