<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<% var thumbnails = Html.ImgThumbnailsManager(); thumbnails.SetWidth("120px"); thumbnails.SetHeight("400px"); thumbnails.SetBorderWidth("1px"); %>
<% var edit = Html.ImgEditManager(); edit.SetWidth("600px"); edit.SetHeight("400px"); %>
<!DOCTYPE html>
<html>
<head><title>CyraNia MVC helpers</title><%= thumbnails.ScriptResource().Include() %></head>
<body>
  <%= thumbnails.Render("thumbnails") %>
  <p id="thumbnailsLicenseError"><%= thumbnails.GetLicenseError %></p>
  <p id="imgEdit" data-version="<%= edit.Version %>" data-width="<%= edit.Width %>" data-height="<%= edit.Height %>">ImgEdit licence key: "<%= edit.GetLicenseKey %>"; licence error page: <a id="imgEditLicenseError" href="<%= edit.GetLicenseError %>">licence error</a></p>
</body>
</html>
