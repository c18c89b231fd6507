/*
 * Builds the client-side script description for the thumbnail control so that ASP.NET AJAX can
 * create the matching client component. One ScriptControlDescriptor is created, keyed by the
 * control's full type name and its ClientID. A license value is attached when license information
 * is present. Each client event handler name that has been set is then registered. The method is
 * an iterator, so all of this work runs only when the caller enumerates the result.
 */
using CyraNia.Web.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using CyraNia.Web.ImgThumbnails;
using System.Web.UI.WebControls;
namespace CyraNia.Web.Imaging
{
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),
     AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
     ToolboxBitmap(typeof(ImgThumbnails), "ImgThumbnails.ico"),
     LicenseProvider(typeof(ImgThumbnails.Licenser)),
     Designer(typeof(ImgThumbnailsDesigner)),
     ToolboxData("<{0}:ImgThumbnails runat=server></{0}:ImgThumbnails>")]
    public partial class ImgThumbnails : Control, IScriptControl
    {



        /// <summary>
        /// Explicit IScriptControl implementation, so this method is reached through the interface
        /// rather than as a public member of the control.
        /// </summary>
        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            ImgThumbnails imgThumbnails = this;

            // The full type name and ClientID tie the server control to its client instance, so
            // the client script must define a type with exactly this full name.
            ScriptControlDescriptor scriptControlDescriptor = new ScriptControlDescriptor(
                imgThumbnails.GetType().FullName,
                imgThumbnails.ClientID);
            // With no license information, the __ICL property is left off entirely rather than
            // sent empty.
            if (licenseInfo != null)
            {
                ScriptControlDescriptor scriptControlDescriptor2 = scriptControlDescriptor;
                string name = "__ICL";
                string licenseKey = licenseInfo.LicenseKey;
                // The trial-mode result is converted to an integer and appended to the key. For
                // example, key "ABC" with a true trial flag becomes "ABC1".
                int valueOrDefault = Convert.ToInt32(licenseInfo.IsTrialMode());
                scriptControlDescriptor2.AddProperty(name, licenseKey + valueOrDefault.ToString());
            }

            // Each handler below is registered only when its name is non-null and non-empty. An
            // unset property therefore adds no client handler for that event rather than an empty
            // one.
            if (!string.IsNullOrEmpty(imgThumbnails.OnThumbnailLoaded))
            {
                scriptControlDescriptor.AddEvent("ThumbnailLoaded", imgThumbnails.OnThumbnailLoaded);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnThumbnailSelected))
            {
                scriptControlDescriptor.AddEvent("ThumbnailSelected", imgThumbnails.OnThumbnailSelected);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnThumbnailClicked))
            {
                scriptControlDescriptor.AddEvent("ThumbnailClicked", imgThumbnails.OnThumbnailClicked);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnThumbnailDoubleClicked))
            {
                scriptControlDescriptor.AddEvent("ThumbnailDoubleClicked", imgThumbnails.OnThumbnailDoubleClicked);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnThumbnailDragStarted))
            {
                scriptControlDescriptor.AddEvent("ThumbnailDragStarted", imgThumbnails.OnThumbnailDragStarted);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnThumbnailDragFinished))
            {
                scriptControlDescriptor.AddEvent("ThumbnailDragFinished", imgThumbnails.OnThumbnailDragFinished);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnImgThumbnailsDragStart))
            {
                scriptControlDescriptor.AddEvent("ImgThumbnailsDragStart", imgThumbnails.OnImgThumbnailsDragStart);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnImgThumbnailsDragEnd))
            {
                scriptControlDescriptor.AddEvent("ImgThumbnailsDragEnd", imgThumbnails.OnImgThumbnailsDragEnd);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnRequestStarted))
            {
                scriptControlDescriptor.AddEvent("RequestStarted", imgThumbnails.OnRequestStarted);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnRequestFinished))
            {
                scriptControlDescriptor.AddEvent("RequestFinished", imgThumbnails.OnRequestFinished);
            }

            if (!string.IsNullOrEmpty(imgThumbnails.OnErrorOccurred))
            {
                scriptControlDescriptor.AddEvent("ErrorOccurred", imgThumbnails.OnErrorOccurred);
            }

            // Exactly one descriptor is produced. Because this is an iterator, each enumeration
            // builds a fresh descriptor from the current property values.
            yield return scriptControlDescriptor;
            yield break;
        }
    }
}
