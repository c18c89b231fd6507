/*
 * Builds the client-side script descriptor for the annotations control, registering only those
 * client event handlers whose names were set on the server.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI.Design;
using System.Security.Permissions;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
namespace CyraNia.Web.Imaging {
#pragma warning disable 0618
  [Designer(typeof(ImgAnnotationsControlDesigner))]
  [ToolboxData("<{0}:ImgAnnotations runat=server></{0}:ImgAnnotations>")]
  [ToolboxBitmap(typeof(ImgAnnotations), "ImgAnnotations.ico")]
  [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
  [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
  
  public partial class ImgAnnotations : Control, System.Web.UI.IScriptControl
  {

    /// <summary>
    /// As an iterator, the body runs only when the caller enumerates the result, and it yields
    /// exactly one descriptor.
    /// </summary>
    IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors() {
      // GetType().FullName names the client type, so a subclass maps to a client type named after
      // the subclass; ClientID ties it to the rendered element.
      var descriptor = new ScriptControlDescriptor(this.GetType().FullName, this.ClientID);

      // Null or empty handler names are skipped, leaving that client event unsubscribed; the same
      // check repeats for each event below.
      if (!string.IsNullOrEmpty(OnAnnotationSelected))
	descriptor.AddEvent("AnnotationSelected", OnAnnotationSelected);
      
      if (!string.IsNullOrEmpty(OnAnnotationAdd))
	descriptor.AddEvent("AnnotationAdd", OnAnnotationAdd);

      if (!string.IsNullOrEmpty(OnAnnotationAddCompleted))
	descriptor.AddEvent("AnnotationAddCompleted", OnAnnotationAddCompleted);

      if (!string.IsNullOrEmpty(OnAnnotationDeleted))
	descriptor.AddEvent("AnnotationDeleted", OnAnnotationDeleted);

      if (!string.IsNullOrEmpty(OnErrorOccurred))
	descriptor.AddEvent("ErrorOccurred", OnErrorOccurred);


      yield return descriptor;

    }

  
  }

#pragma warning restore 0618

}
