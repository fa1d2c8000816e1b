<%@ Page Language="C#" %>
<% if (Request.QueryString["throw"] != null) throw new InvalidOperationException(); Session["visited"] = true; %>
app=<%= Application["ComponentArtWebChart_AppKey"] %>
culture=<%= System.Threading.Thread.CurrentThread.CurrentCulture.Name %>
eMill=<%= Request.Browser.Browser == "eMill" %> javascript=<%= Request.Browser.JavaScript %> callback=<%= Request.Browser.SupportsCallback %>
