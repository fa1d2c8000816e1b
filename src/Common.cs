using System;
using System.Diagnostics;
using System.Web;

namespace eMill.UI.Web
{
	public class Common
	{
		// True only inside IIS 5's ASP.NET worker process.
		public static readonly bool IsIis5 = Process.GetCurrentProcess().ProcessName == "aspnet_wp";

		// Shows the exception's message on the error page; ends the response by aborting the thread.
		public static void RedirectDefaultError(Exception exc)
		{
			RedirectToErrorPage("~/Error.aspx?msg=" + HttpUtility.UrlEncode(exc.Message));
		}

		// For unexpected errors: logs the exception and shows the generic message.
		public static void RedirectGenericError(Exception exc)
		{
			Trace.TraceError(exc.ToString());
			RedirectToErrorPage("~/Error.aspx");
		}

		private static void RedirectToErrorPage(string url)
		{
			// A caller may absorb the abort, as BeginRequest does, and the pipeline would then go on into
			// the page: completing the request first makes it skip either way.
			HttpContext.Current.ApplicationInstance.CompleteRequest();
			HttpContext.Current.Response.Redirect(url, true);
		}
	}
}
