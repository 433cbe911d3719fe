<%@ WebHandler Language="C#" Class="Atom.FundTransferHandler" %>
