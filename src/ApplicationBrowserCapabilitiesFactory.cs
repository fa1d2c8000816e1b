/*
 * Adds one application-level browser definition to the ASP.NET browser-capabilities factory. When
 * application browsers are not ignored, the default processing step tests the user agent against
 * an "eMill" pattern. On a match, it writes a fixed set of capability values and registers the
 * browser id. The two populate overrides add this definition's header key and browser entry to the
 * dictionaries the base class fills.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;

namespace ASP
{
	public class ApplicationBrowserCapabilitiesFactory : BrowserCapabilitiesFactory
	{
		public ApplicationBrowserCapabilitiesFactory()
		{
		}
		#region Overrided methods
		public override void ConfigureCustomCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
		{
		}

		protected override void DefaultProcessBrowsers(bool ignoreApplicationBrowsers, NameValueCollection headers, HttpBrowserCapabilities browserCaps)
		{
			// When this flag is true, no capability on browserCaps is changed here.
			if (ignoreApplicationBrowsers)
			{
				return;
			}

			EmillProcess (headers, browserCaps); 
		}
		#endregion

		#region Private methods

		// sample string: eMill/1.5.1 (CPU_PPC; OS 8.6.0; DEV PalmVIIx)
		private bool EmillProcess (NameValueCollection headers, HttpBrowserCapabilities browserCaps) 
		{
				IDictionary caps = browserCaps.Capabilities;

				// Get the normalized UserAgent
				string userAgent = browserCaps[string.Empty];

				RegexWorker worker = new RegexWorker(browserCaps);

				// The user agent must start with "eMill", then have non-parenthesis characters and
				// a parenthesised part, as in the sample above; otherwise caps is left unchanged.
				if (!worker.ProcessRegex(userAgent, @"^eMill[^(]*\(.*\)"))
				{
					return false;
				}

				// All values are stored as strings, including versions such as "1.2".
				caps[@"activexcontrols"] = @"true";
				caps[@"backgroundsounds"] = @"true";
				caps[@"browser"] = @"eMill";
				caps[@"cookies"] = @"true";
				caps[@"css1"] = @"true";
				caps[@"css2"] = @"true";
				caps[@"ecmascriptversion"] = @"1.2";
				caps[@"frames"] = @"true";
				caps[@"javaapplets"] = @"true";
				caps[@"javascript"] = @"true";
				caps[@"jscriptversion"] = @"5.0";
				caps[@"msdomversion"] = @"70";
				caps[@"supportsCallback"] = @"true";
				caps[@"supportsFileUpload"] = @"true";
				caps[@"supportsMultilineTextBoxDisplay"] = @"true";
				caps[@"supportsMaintainScrollPositionOnPostback"] = @"true";
				caps[@"supportsVCard"] = @"true";
				caps[@"supportsXmlHttp"] = @"true";
				caps[@"tables"] = @"true";
				caps[@"tagwriter"] = @"System.Web.UI.HtmlTextWriter";
				caps[@"vbscript"] = @"true";
				caps[@"w3cdomversion"] = @"1.0";
				caps[@"xml"] = @"true";

				// Add Browser definition to ID browser list
				browserCaps.AddBrowser("eMill");
			
				return true;
		}

		protected override void PopulateMatchedHeaders(IDictionary dictionary)
		{
			base.PopulateMatchedHeaders (dictionary);
			// The empty key is the same one used above to read the user agent through
			// browserCaps[string.Empty].
			dictionary[@""] = null;
		}

		protected override void PopulateBrowserElements(IDictionary dictionary)
		{
			base.PopulateBrowserElements (dictionary);
			// The key matches the id that EmillProcess passes to AddBrowser.
			dictionary[@"eMill"] = new Triplet(@"Default", @"", 1);
		}
		#endregion
	}
}
