<%@ Application Inherits="CyraNia.Examples.Mvc.ExampleApplication" Language="C#" %>
