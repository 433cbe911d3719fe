<%@ WebHandler Language="C#" Class="Airpay.VerifyHandler" %>
