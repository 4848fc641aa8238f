<%@ Application Codebehind="Global.asax.cs" Inherits="Digital_Library.MvcApplication" Language="C#" %>
