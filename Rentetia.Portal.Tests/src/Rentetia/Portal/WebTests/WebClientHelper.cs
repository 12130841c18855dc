using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rentetia.Portal.Tests.Rentetia.Portal.WebTests
{
	/// <summary>
	/// Requests to the running web application (the WebBaseUrl setting), without following
	/// redirects, keeping the cookies of one visitor.
	/// </summary>
	public class WebClientHelper
	{
		public readonly CookieContainer Cookies = new CookieContainer();

		public HttpWebResponse Send(string path, string method = "GET", string contentType = null, byte[] body = null)
		{
			var request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["WebBaseUrl"] + path);
			request.Method = method;
			request.AllowAutoRedirect = false;
			request.CookieContainer = Cookies;
			if (body != null)
			{
				request.ContentType = contentType;
				using (var stream = request.GetRequestStream())
					stream.Write(body, 0, body.Length);
			}
			try
			{
				return (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e)
			{
				if (e.Response == null)
					throw;
				return (HttpWebResponse)e.Response;
			}
		}

		/// <summary>
		/// Where a GET of path redirects to; null when it does not.
		/// </summary>
		public string Redirect(string path)
		{
			using (var response = Send(path))
				return response.StatusCode == HttpStatusCode.Found ? response.Headers["Location"] : null;
		}

		public string Text(string path, string method = "GET", string contentType = null, string body = null)
		{
			using (var response = Send(path, method, contentType, body == null ? null : Encoding.UTF8.GetBytes(body)))
			using (var reader = new StreamReader(response.GetResponseStream()))
				return reader.ReadToEnd();
		}

		/// <summary>
		/// Calls a service operation: its reply is a JSON string holding the ServiceResponse.
		/// </summary>
		public JObject Call(string path, object body = null)
		{
			var text = body == null ? Text(path) : Text(path, "POST", "application/json", JsonConvert.SerializeObject(body));
			return JObject.Parse(JsonConvert.DeserializeObject<string>(text));
		}

		public void LogOn(string userName, string password)
		{
			Send("/Account/LogOn", "POST", "application/x-www-form-urlencoded",
				Encoding.UTF8.GetBytes("userName=" + userName + "&password=" + password)).Close();
		}
	}
}
