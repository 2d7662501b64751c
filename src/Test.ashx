<%@ WebHandler Language="C#" CodeBehind="Test.ashx.cs" Class="MessagingServer.Test" %>
