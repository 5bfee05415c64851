<%@ Application Inherits="Dradatec.WebFrame.MvcApplication" Language="C#" %>
