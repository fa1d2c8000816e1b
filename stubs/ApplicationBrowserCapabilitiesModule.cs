// Stands in for the host's running of the application's browser definitions, which Mono never does:
// Request.Browser gets Mono's capabilities, then ApplicationBrowserCapabilitiesFactory's.
using System.Web;
using System.Web.Configuration;

namespace ASP
{
	public class ApplicationBrowserCapabilitiesModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			HttpCapabilitiesBase.BrowserCapabilitiesProvider = new ApplicationBrowserCapabilitiesProvider();
		}

		public void Dispose()
		{
		}
	}

	public class ApplicationBrowserCapabilitiesProvider : HttpCapabilitiesDefaultProvider
	{
		public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
		{
			HttpBrowserCapabilities caps = base.GetBrowserCapabilities(request);
			new ApplicationBrowserCapabilitiesFactory().ConfigureBrowserCapabilities(request.Headers, caps);
			return caps;
		}
	}
}
