/*
 * Describes this control to the ASP.NET AJAX client runtime. It builds one script descriptor tied
 * to the control's rendered element. Any client handler names that were set are wired to the
 * client component's events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace CyraNia.Web.Imaging
{
    // Designer, ToolboxData and ToolboxBitmap stand on the other half (imgAnnotations.en.cs).
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public partial class ImgAnnotations : Control, IScriptControl
    {
        /// <summary>
        /// This is an iterator, so none of the body runs until the caller enumerates the result.
        /// </summary>
        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            // GetType() returns the runtime type, so a derived control names its own client class
            // rather than this one.
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(GetType().FullName, ClientID);
            // A null or empty handler name is skipped, so that event gets no binding at all.
            if (!String.IsNullOrEmpty(OnAnnotationSelected))
            {
                descriptor.AddEvent("annotationSelected", OnAnnotationSelected);
            }
            if (!String.IsNullOrEmpty(OnAnnotationAdd))
            {
                descriptor.AddEvent("annotationAdd", OnAnnotationAdd);
            }
            if (!String.IsNullOrEmpty(OnAnnotationAddCompleted))
            {
                descriptor.AddEvent("annotationAddCompleted", OnAnnotationAddCompleted);
            }
            if (!String.IsNullOrEmpty(OnAnnotationDeleted))
            {
                descriptor.AddEvent("annotationDeleted", OnAnnotationDeleted);
            }
            if (!String.IsNullOrEmpty(OnErrorOccurred))
            {
                descriptor.AddEvent("errorOccurred", OnErrorOccurred);
            }
            // Exactly one descriptor is produced, carrying every event that was added above.
            yield return descriptor;
        }
    }
}
