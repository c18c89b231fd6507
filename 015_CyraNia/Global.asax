<%@ Application Codebehind="Global.asax.cs" Inherits="CyraNia.WebApi.Imaging.WebApiApplication" Language="C#" %>
