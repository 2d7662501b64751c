<%@ WebHandler Language="C#" CodeBehind="MessageHandler.ashx.cs" Class="MessagingServer.MessageHandler" %>
