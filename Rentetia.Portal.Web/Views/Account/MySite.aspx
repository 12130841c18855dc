<%@ Page Language="C#" Inherits="Rentetia.Portal.Web.Views.Account.MySite" %>
<!DOCTYPE html>
<html>
<head><title><%= Html.Encode(ViewData["Title"]) %></title></head>
<body>
<h1><%= Html.Encode(ViewData["Title"]) %></h1>
<p>Signed in as <%= Html.Encode(Page.User.Identity.Name) %>. <a href="<%= Url.Action("LogOff", "Account") %>">Log off</a></p>
</body>
</html>
