<%@ Application Codebehind="Global.asax.cs" Inherits="QuateVio.MvcApplication" Language="C#" %>
