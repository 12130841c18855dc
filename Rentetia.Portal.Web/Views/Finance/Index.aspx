<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Finance</title></head>
<body>
<h1>Finance</h1>
<p><%= Html.Encode(ViewData["Message"]) %></p>
</body>
</html>
