/*
 * Builds the single ASP.NET AJAX script descriptor that links this scanner control to its
 * client-side component, using the control's full type name and ClientID. The server-side settings
 * are always passed to the client. The web service URL, the license key and each client event
 * handler are added only when they are set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;

using CyraNia.Environment.License;
using CyraNia.Web.UI;

#pragma warning disable 1591

namespace CyraNia.Web.Imaging
{
    /// <summary>
    /// The ImgScan encapsulates the scanner device and provides UI for scanning on Web pages.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [ToolboxData("<{0}:ImgScan runat=server></{0}:ImgScan>")]
    [System.Drawing.ToolboxBitmap(typeof(ImgScan), "ImgScan.ico")]
    [LicenseProvider(typeof(r))]
    [Designer(typeof(a))]
    public partial class ImgScan : Control, IScriptControl
    {
        /// <summary>
        /// This is an iterator, so the body runs only when the caller enumerates the result. It
        /// yields exactly one descriptor, and each enumeration builds a new one.
        /// </summary>
        private IEnumerable<ScriptDescriptor> GetScriptDescriptorsCore()
        {
            // GetType().FullName is used rather than a fixed name, so a subclass registers under
            // its own full type name.
            ScriptControlDescriptor scriptControlDescriptor =
                    new ScriptControlDescriptor(GetType().FullName, ClientID);

            // When the URL is null or empty, no entry for it is added at all, rather than an empty
            // value.
            if (!string.IsNullOrEmpty(WebServiceUrl))
                scriptControlDescriptor.AddProperty(b.af(1610267637), WebServiceUrl);

            // This is added with no check, so it is sent even when _serverSideSettings is null.
            scriptControlDescriptor.AddProperty(b.af(1610267521), _serverSideSettings);

            // The key is read only when a license object exists; without one, the descriptor has
            // no entry for it.
            if (_license != null)
                scriptControlDescriptor.AddProperty(b.af(1610267557), _license.LicenseKey);

            // Add events.
            if (!string.IsNullOrEmpty(OnSocketStatusChanged))
                scriptControlDescriptor.AddEvent(b.af(1610267570),
                    OnSocketStatusChanged);

            // Like the socket status handler above, each event handler string is registered only
            // when it is non-empty, so unset events stay unbound on the client.
            if (!string.IsNullOrEmpty(OnScanStarted))
                scriptControlDescriptor.AddEvent(b.af(1610266696),
                    OnScanStarted);

            if (!string.IsNullOrEmpty(OnScanFinished))
                scriptControlDescriptor.AddEvent(b.af(1610266726),
                    OnScanFinished);

            if (!string.IsNullOrEmpty(OnScanPageStarted))
                scriptControlDescriptor.AddEvent(b.af(1610266739),
                    OnScanPageStarted);

            if (!string.IsNullOrEmpty(OnScanPageFinished))
                scriptControlDescriptor.AddEvent(b.af(1610266637),
                    OnScanPageFinished);

            if (!string.IsNullOrEmpty(OnScanImageSplitted))
                scriptControlDescriptor.AddEvent(b.af(1610266662),
                    OnScanImageSplitted);

            if (!string.IsNullOrEmpty(OnRequestStarted))
                scriptControlDescriptor.AddEvent(b.af(1610266686),
                    OnRequestStarted);

            if (!string.IsNullOrEmpty(OnRequestFinished))
                scriptControlDescriptor.AddEvent(b.af(1610266825),
                    OnRequestFinished);

            if (!string.IsNullOrEmpty(OnErrorOccurred))
                scriptControlDescriptor.AddEvent(b.af(1610266851),
                    OnErrorOccurred);

            // The descriptor is yielded only after all optional properties and events have been
            // added.
            yield return scriptControlDescriptor;
        }
    }
}
