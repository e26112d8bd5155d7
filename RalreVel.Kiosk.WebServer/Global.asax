<%@ Application Inherits="RalreVel.Kiosk.WebServer.MvcApplication" Language="C#" %>
