<%@ WebHandler Language="C#" Class="Atom.VerifyHandler" %>
