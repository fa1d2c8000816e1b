// Stand-in for System.Web.Configuration.RegexWorker: Mono's ProcessRegex always returns false.
// Compiled into the same assembly as the browser definitions, so that they take this one.
using System.Text.RegularExpressions;
using System.Web;

namespace System.Web.Configuration
{
	public class RegexWorker
	{
		public RegexWorker(HttpBrowserCapabilities browserCaps)
		{
		}

		public bool ProcessRegex(string target, string regexExpression)
		{
			return Regex.IsMatch(target ?? string.Empty, regexExpression);
		}
	}
}
