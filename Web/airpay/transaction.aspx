<%@ Page Language="C#" Inherits="Airpay.TransactionPage" %>
