// Stand-in for System.Web.Configuration.BrowserCapabilitiesFactory, which Mono's System.Web lacks:
// the base of the factory compiled from App_Browsers, with no browser definitions of its own.
using System.Collections;
using System.Collections.Specialized;
using System.Web;

namespace System.Web.Configuration
{
	public class BrowserCapabilitiesFactory
	{
		public virtual void ConfigureBrowserCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
		{
			// Mono shares one dictionary among all requests of a user agent: work on a copy.
			browserCaps.Capabilities = new Hashtable(browserCaps.Capabilities);

			// The empty header name stands for the User-Agent header.
			Hashtable matchedHeaders = new Hashtable();
			PopulateMatchedHeaders(matchedHeaders);
			foreach (string name in matchedHeaders.Keys)
			{
				browserCaps.Capabilities[name] = headers[name.Length == 0 ? "User-Agent" : name];
			}

			// There are no base definitions, so no base browser has matched.
			DefaultProcessBrowsers(false, headers, browserCaps);
			ConfigureCustomCapabilities(headers, browserCaps);
		}

		public virtual void ConfigureCustomCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
		{
		}

		protected virtual void DefaultProcessBrowsers(bool ignoreApplicationBrowsers, NameValueCollection headers, HttpBrowserCapabilities browserCaps)
		{
		}

		protected virtual void PopulateMatchedHeaders(IDictionary dictionary)
		{
		}

		protected virtual void PopulateBrowserElements(IDictionary dictionary)
		{
		}
	}
}
