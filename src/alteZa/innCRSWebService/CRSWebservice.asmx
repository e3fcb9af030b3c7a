<%@ WebService Language="C#" CodeBehind="CRSWebservice.asmx.cs" Class="alteZa.innCRSWebService.CRSWebservice" %>
