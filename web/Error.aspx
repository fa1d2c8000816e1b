<%@ Page Language="C#" EnableSessionState="false" %>
<html>
<body>
	<p><%= HttpUtility.HtmlEncode(Request.QueryString["msg"] ?? eMill.Resources.Resource.GetString("ErrGeneric")) %></p>
</body>
</html>
