using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Configuration;

using ActivePlus.Text;

using eMill.Resources;

using eMill.UI.Web;

namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class global_asax : System.Web.HttpApplication {

        private static bool __initialized;

        private void Application_Start(Object sender, EventArgs e) {
            // The chart component reads its licence label from application state under this exact
            // key.
            Application["ComponentArtWebChart_AppKey"] = "This edition of ComponentArt WebChart is licensed for eMill application only.";

            // This runs once per application start, so permission changes are repeated after each
            // restart.
            SetUsersSecurity();
        }

        private void Application_BeginRequest (Object sender, EventArgs e)
        {
            // Check that request doesn't exceed the allowed limits
            HttpRuntimeSection section = (HttpRuntimeSection)ConfigurationManager.GetSection("system.web/httpRuntime");
            // MaxRequestLength is in kilobytes, so a 4096 setting gives 4096 * 1024 = 4194304
            // bytes.
            int intMaxRequestInBytes = section.MaxRequestLength * 1024;
            // This check runs before the runtime rejects the body itself, so the user gets a
            // readable message that states the limit instead of the stock error page.
            if (Request.ContentLength > intMaxRequestInBytes) {
                try {
                    // The redirect ends the response by aborting the thread, which the catch below
                    // absorbs so the rest of this handler is skipped.
                    Common.RedirectDefaultError(new ApplicationException(string.Format(Resource.GetString("ErrRequestMaxLengthExceededFmt"), ByteUnit.ToString(intMaxRequestInBytes))));
                }
                catch(System.Threading.ThreadAbortException) {
                    // Ignore: the throw happens on purpose and should not be logged
                    // The abort is reset, not raised again: on Mono a pending abort could land later,
                    // outside the pipeline, and fail the server's next request.
                    Thread.ResetAbort ();
                    return;
                }
            }

            // Ensure simple paths (avoid 8 dot 3 references)
            if (Request.Path.IndexOf('\\') >= 0 || System.IO.Path.GetFullPath (Request.PhysicalPath) != Request.PhysicalPath)
                throw new HttpException (404, "not found");

            // When browsers do not provide the user locale, CurrentCulture is set to en-US explicitly.
            // Otherwise, CurrentCulture becomes the culture provided by the browser.
            string[] strUserLanguages = Request.UserLanguages;
            if (strUserLanguages == null || strUserLanguages.Length == 0) {
                Thread.CurrentThread.CurrentCulture = new CultureInfo ("en-US");
            } else {
                try {
                    // Only the first, most preferred language is used; a neutral tag such as "fr"
                    // is widened to a specific culture so that number and date formatting work.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(strUserLanguages[0]);
                }
                catch {
                    // An unknown or malformed language tag throws, and the request falls back to
                    // en-US instead of failing.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo ("en-US");
                }
            }
            // UI resources follow the same culture as formatting, including the fallback case.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        private void Application_AcquireRequestState (Object sender, EventArgs e)
        {
            ServerContextManager.CheckStatus ();
        }

        private void Application_EndRequest (Object sender, EventArgs e)
        {
        }

        private void Application_Error (Object sender, EventArgs e)
        {
            Exception exc = Server.GetLastError ();
            // Only wrapped errors are redirected; an exception with no inner exception is left to
            // the default error handling.
            if (exc != null && exc.InnerException != null) {
                // Using Server.Transfer resets the AspErrorPagePath causing an
                // undelying error to make the client output not an html but a base64 gzipped nonsense file.
                // On IIS5, Server.Transfer is disabled anyway.
                Common.RedirectGenericError(exc.InnerException);
            }
        }

        private static void SetUsersSecurity ()
        {
            // IIS5. The ASPNET managed code runs as part of an IIS process which can quit unexpectedly.
            // When this happenes ASP.NET can spawn an assistent ServerContext process which needs write
            // permission on the temp folder. Such permission is set by the setup only on the main folder.
            // Based on the assumption that the ServerContext process will terminate if the IIS abnormally
            // ends, permissions are extended to the assistent ServerContext process as well.
            if (Common.IsIis5) {
                NTAccount aspnetAccount = new NTAccount (string.Format ("{0}\\ASPNET", Environment.MachineName));
                WindowsIdentity ownIdentity = WindowsIdentity.GetCurrent ();
                // The temp folder is only opened up when the process really runs as the local
                // ASPNET account, not under a configured identity.
                if (ownIdentity != null && aspnetAccount == ownIdentity.User.Translate (typeof (NTAccount))) {
                    DirectoryInfo tempDir = new DirectoryInfo (Path.GetTempPath ());
                    if (tempDir.Exists) {
                        DirectorySecurity tempDirSec = tempDir.GetAccessControl (AccessControlSections.Access);
                        // This well-known SID names the local Users group and does not depend on
                        // the system language, unlike the group name.
                        SecurityIdentifier usersSid = new SecurityIdentifier ("S-1-5-32-545"); // BUILTIN\Users
                        // Items in the folder are opened up only to the user that created them, so no
                        // user can read or change another process's temporary files.
                        SecurityIdentifier creatorOwnerSid = new SecurityIdentifier ("S-1-3-0"); // CREATOR OWNER
                        try {
                            // for the folder itself: users may add files and folders to it
                            tempDirSec.AddAccessRule (new FileSystemAccessRule (usersSid, FileSystemRights.Write, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
                            // for files
                            tempDirSec.AddAccessRule (new FileSystemAccessRule (creatorOwnerSid, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit | PropagationFlags.InheritOnly, AccessControlType.Allow));
                            // Both rules reach disk only through this single call, so a failure
                            // leaves the folder's existing ACL unchanged.
                            tempDir.SetAccessControl (tempDirSec);
                        } catch (SystemException) {
                            // Ignore any failures in changing setup security (e.g. wrong group name, or incompatible ACL layout)
                        }
                    }
                }
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public global_asax() {
            // The flag is static and is only ever set, never read for any other purpose here.
            if ((global_asax.__initialized == false)) {
                global_asax.__initialized = true;
            }
        }
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}

namespace __ASP {
    internal class FastObjectFactory_app_global_asax {
        
        private FastObjectFactory_app_global_asax() {
        }
        
        private static object Create_ASP_global_asax() {
            return new ASP.global_asax();
        }
    }
}
