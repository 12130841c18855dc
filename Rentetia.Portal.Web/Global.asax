<%@ Application Inherits="Rentetia.Portal.Web.MvcApplication" Language="C#" %>
