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
        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            // The client type is named by the server type's full name, so a script class must be
            // registered under exactly that name; ClientID ties it to this control's element.
            ScriptControlDescriptor ci = new ScriptControlDescriptor(GetType().FullName, this.ClientID);
            // Without a license the property is left out entirely, so the script gets no
            // licenseKeys value.
            if (this.license != null)
            {
                // The check result's numeric form is appended straight after the key with no
                // separator, so the browser script receives one combined string, such as "ABC"
                // followed by 1 or 0.
                ci.AddProperty("licenseKeys", this.license.LicenseKey + System.Convert.ToInt32(this.license.CheckLicense()));
            }

            // Handlers that are null or empty are not registered, so the page only hooks the
            // events it defines.
            if (!string.IsNullOrEmpty(this.OnThumbnailLoaded))
            {
                ci.AddEvent("thumbnailLoaded", this.OnThumbnailLoaded);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailSelected))
            {
                ci.AddEvent("thumbnailSelected", this.OnThumbnailSelected);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailClicked))
            {
                ci.AddEvent("thumbnailClicked", this.OnThumbnailClicked);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailDoubleClicked))
            {
                // The client event names differ from the property names and must match the
                // script's names.
                ci.AddEvent("thumbnailDblClicked", this.OnThumbnailDoubleClicked);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailDragStarted))
            {
                ci.AddEvent("thumbnailDragStart", this.OnThumbnailDragStarted);
            }

            if (!string.IsNullOrEmpty(this.OnThumbnailDragFinished))
            {
                ci.AddEvent("thumbnailDragEnd", this.OnThumbnailDragFinished);
            }

            if (!string.IsNullOrEmpty(this.OnImgThumbnailsDragStart))
            {
                ci.AddEvent("dragStart", this.OnImgThumbnailsDragStart);
            }

            if (!string.IsNullOrEmpty(this.OnImgThumbnailsDragEnd))
            {
                ci.AddEvent("dragEnd", this.OnImgThumbnailsDragEnd);
            }

            if (!string.IsNullOrEmpty(this.OnRequestStarted))
            {
                ci.AddEvent("requestStarted", this.OnRequestStarted);
            }

            if (!string.IsNullOrEmpty(this.OnRequestFinished))
            {
                ci.AddEvent("requestFinished", this.OnRequestFinished);
            }

            if (!string.IsNullOrEmpty(this.OnErrorOccurred))
            {
                ci.AddEvent("errorOccurred", this.OnErrorOccurred);
            }

            // The iterator runs only when enumerated and always yields exactly one descriptor.
            yield return ci;
        }
    }
}
