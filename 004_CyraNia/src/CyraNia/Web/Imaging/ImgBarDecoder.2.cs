/*
 * Builds the client-side description of the decoder control for ASP.NET AJAX: one
 * ScriptControlDescriptor tied to this control's element, carrying the service URL, session ID,
 * license string and client event handlers. Optional values are added only when set, while
 * SessionID is always sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
namespace CyraNia.Web.Imaging
{
    [
    ToolboxData( "<{0}:ImgBarDecoder runat=server></{0}:ImgBarDecoder>" ),
    ToolboxBitmap( typeof( ImgBarDecoder ), "ImgBarDecoder.ico" ),
    LicenseProvider( typeof( ImgBarDecoder.ImgBarLicenseProvider ) ),
    Designer( typeof( ImgBarDesigner ) ),
    DefaultProperty( "WebServiceUrl" ),
    AspNetHostingPermission( SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal ),
    AspNetHostingPermission( SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal )
    ]
    public partial class ImgBarDecoder : Control, IScriptControl
    {
        /// <summary>
        /// Provides a list of ScriptDescriptor objects that represents the client components that are to be instantiated
        /// with the DOM element belonging to the custom server control.
        /// </summary>
        public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
        {
            // Uses the runtime type's full name, so a subclass maps to a client component of its
            // own name.
            ScriptControlDescriptor ctrDesc = new ScriptControlDescriptor(this.GetType().FullName, this.ClientID);
            // A null or empty URL is skipped, so the client keeps its own default.
            if (!String.IsNullOrEmpty(WebServiceUrl))
                ctrDesc.AddProperty(StringTable.ar(1756353496), WebServiceUrl);
            ctrDesc.AddProperty( StringTable.ar(1756353452), SessionID );
            // The value is the key followed by the group code's integer value as text; for
            // example, key "ABC" with group code 3 gives "ABC3".
            if ( License != null )
                ctrDesc.AddProperty( StringTable.ar(1756353416), License.LicenseKey + Convert.ToInt32( License.GroupCode ).ToString() );
            // Each handler is registered only when non-empty, so unset events send nothing to the
            // client.
            if (!String.IsNullOrEmpty(OnScanResult)) 
                ctrDesc.AddEvent(StringTable.ar(1756353435), OnScanResult);
            if (!String.IsNullOrEmpty(OnScanFinished))
                ctrDesc.AddEvent(StringTable.ar(1756352620), OnScanFinished);
            if (!String.IsNullOrEmpty(OnRequestStarted))
                ctrDesc.AddEvent(StringTable.ar(1756352639), OnRequestStarted);
            if (!String.IsNullOrEmpty(OnRequestFinished)) 
                ctrDesc.AddEvent(StringTable.ar(1756352596), OnRequestFinished);
            if (!String.IsNullOrEmpty(OnErrorOccurred)) 
                ctrDesc.AddEvent(StringTable.ar(1756352554), OnErrorOccurred);
            // As an iterator, this builds the descriptor only when the result is enumerated, and
            // yields exactly one.
            yield return ctrDesc;
        }
    }
}
