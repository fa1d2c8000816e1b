using System;
using System.Configuration;
using System.Web;
using System.Web.Configuration;

using eMill.Resources;

namespace eMill.UI.Web
{
	public class ServerContextManager
	{
		// A user's server context lives in the session, and is lost when the session times out or the
		// worker process quits: a new session for a request that brought a session cookie means it is gone.
		public static void CheckStatus()
		{
			HttpContext context = HttpContext.Current;
			if (context.Session == null || !context.Session.IsNewSession)
			{
				return;
			}
			SessionStateSection section = (SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState");
			if (context.Request.Cookies[section.CookieName] != null)
			{
				Common.RedirectDefaultError(new ApplicationException(Resource.GetString("ErrSessionExpired")));
			}
		}
	}
}
