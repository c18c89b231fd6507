/*
 * Describes the thumbnail control to the ASP.NET AJAX client runtime. The script descriptor binds
 * a client component, named by this server type's full name, to the element with this control's
 * ClientID. It passes a license value as a property and registers each client handler name that
 * has been set as a client event.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;

using CyraNia.Environment;

namespace CyraNia.Web.Imaging
{
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal), 
     AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal), 
     // LicenseProvider, ToolboxData, Designer and ToolboxBitmap stand on the other half (ImgThumbnails.cs).
    ]
    public partial class ImgThumbnails: Control, IScriptControl
    {
        /// <summary>
        /// An explicit interface implementation, so it is reachable only through IScriptControl;
        /// the body runs lazily, when the returned sequence is enumerated.
        /// </summary>
        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(GetType().FullName, this.ClientID);
            if (this.license != null)
            {
                // CheckLicense is called on every enumeration, and its result is converted to
                // Int32 and combined with LicenseKey into the single licenseKeys property.
                descriptor.AddProperty("licenseKeys", this.license.LicenseKey + System.Convert.ToInt32(this.license.CheckLicense()));
            }

            // Handler names that are null or empty are skipped, so the client sees only events
            // that were actually assigned.
            if (!string.IsNullOrEmpty(this.OnThumbnailLoaded))
            {
                descriptor.AddEvent("thumbnailLoaded", this.OnThumbnailLoaded);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailSelected))
            {
                descriptor.AddEvent("thumbnailSelected", this.OnThumbnailSelected);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailClicked))
            {
                descriptor.AddEvent("thumbnailClicked", this.OnThumbnailClicked);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailDoubleClicked))
            {
                // Client event names need not match the server property names, as here where
                // OnThumbnailDoubleClicked maps to thumbnailDblClicked.
                descriptor.AddEvent("thumbnailDblClicked", this.OnThumbnailDoubleClicked);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailDragStarted))
            {
                descriptor.AddEvent("thumbnailDragStart", this.OnThumbnailDragStarted);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailDragFinished))
            {
                descriptor.AddEvent("thumbnailDragEnd", this.OnThumbnailDragFinished);
            }

            // These two map to dragStart and dragEnd, distinct from the per-thumbnail
            // thumbnailDragStart and thumbnailDragEnd above.
            if (!string.IsNullOrEmpty(this.OnImgThumbnailsDragStart))
            {
                descriptor.AddEvent("dragStart", this.OnImgThumbnailsDragStart);
            }

            if (!string.IsNullOrEmpty(this.OnImgThumbnailsDragEnd))
            {
                descriptor.AddEvent("dragEnd", this.OnImgThumbnailsDragEnd);
            }

            if (!string.IsNullOrEmpty(this.OnRequestStarted))
            {
                descriptor.AddEvent("requestStarted", this.OnRequestStarted);
            }

            if (!string.IsNullOrEmpty(this.OnRequestFinished))
            {
                descriptor.AddEvent("requestFinished", this.OnRequestFinished);
            }

            if (!string.IsNullOrEmpty(this.OnErrorOccurred))
            {
                descriptor.AddEvent("errorOccurred", this.OnErrorOccurred);
            }

            // Exactly one descriptor is yielded, whatever properties and events were added.
            yield return descriptor;
        }
    }
}
