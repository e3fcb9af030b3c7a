<%@ WebService Language="C#" CodeBehind="innPBXWebService_.asmx.cs" Class="alteZa.innPBXWebService.innPBXWebService" %>
