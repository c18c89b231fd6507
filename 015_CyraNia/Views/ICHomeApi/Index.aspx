<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>CyraNia imaging Web API</title></head>
<body>
  <h1>CyraNia imaging Web API</h1>
  <p>Web API address: <code id="apiPrefix"><%= Url.Content(CyraNia.WebApi.Imaging.WebApiConfig.UrlPrefixRelative) %></code></p>
</body>
</html>
