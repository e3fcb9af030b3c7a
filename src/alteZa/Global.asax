<%@ Application Codebehind="Global.asax.cs" Inherits="alteZa.Global" Language="C#" %>
