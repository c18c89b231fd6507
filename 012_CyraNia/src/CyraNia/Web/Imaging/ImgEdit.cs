using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using CyraNia.Web;
using System.Web;
using System.Security.Permissions;

namespace CyraNia.Web.Imaging
{
	/// <summary>
	/// Default server control for .NET wrapper for ASP.NET AJAX.
	/// </summary>
	[LicenseProvider(typeof(ImgEdit.ImgEditLicenseProvider))]
	#region DesignerComponents.Web.ImgEdit
	[Designer(typeof(ImgEditDesigner))]
	#endregion
	[
	ToolboxData("<{0}:ImgEdit runat=server></{0}:ImgEdit>"),
	DefaultProperty("WebServiceUrl"),
	ToolboxBitmap(typeof(ImgEdit), "ImgEdit.ico"),
	AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
	AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)
	]
	public partial class ImgEdit : Control, IScriptControl
	{
        #region IScriptControl Members

        /// <summary>
        /// When implemented by a class, retrieves a collection of scripts that define client script objects, 
        /// including type information, properties, and events.
        /// </summary>
        /// <returns>A collection of ScriptDescriptor objects representing script information 
        /// about the control.</returns>
        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            // The client type name is this class's full .NET type name, so the browser script must
            // register a component under the same namespace-qualified name; renaming or moving the
            // class breaks the binding.
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(GetType().FullName, ClientID);
            // An empty or null service address is left out so the client keeps its own default
            // instead of receiving an empty string.
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                descriptor.AddProperty("webServiceUrl", WebServiceUrl);
            }

            // With no licence object the licenceKey property is not sent at all, so the client
            // sees it unset rather than empty.
            if (this.license != null)
            {
                // The key sent is the licence key with the numeric licence type and numeric .NET
                // version appended as decimal digits, e.g. key "ABC", type 2, version 4 gives
                // "ABC24". The client has to split it the same way, so the order of the three
                // parts must not change.
                descriptor.AddProperty("licenseKey",
                    this.license.LicenseKey + Convert.ToInt32(this.license.GetLicenseType()).ToString() +
                    Convert.ToInt32(this.license.GetNetVersion()).ToString());
            }

            // The styling values are always sent, even when unchanged, so the client always
            // receives a value for each.
            descriptor.AddProperty("dropShadow", this.DropShadow);
            descriptor.AddProperty("imageBorderColor", ImageBorderColor);
            descriptor.AddProperty("imageSelectionStroke", ImageSelectionStroke);
            descriptor.AddProperty("imageSelectionColor", ImageSelectionColor);

            // Each handler is registered only when a name is given; the value is the name of a
            // client function, and the event name on the left must match the one the client script
            // raises.
            if (!string.IsNullOrEmpty(OnConnectionStatusChanged))
            {
                descriptor.AddEvent("connectionStatusChanged", OnConnectionStatusChanged);
            }
            if (!string.IsNullOrEmpty(OnImageLoaded))
            {
                descriptor.AddEvent("imageLoaded", OnImageLoaded);
            }
            if (!string.IsNullOrEmpty(OnImageChanged))
            {
                descriptor.AddEvent("imageChanged", OnImageChanged);
            }
            if (!string.IsNullOrEmpty(OnPageDisplayed))
            {
                descriptor.AddEvent("pageDisplayed", OnPageDisplayed);
            }
            if (!string.IsNullOrEmpty(OnPageChanged))
            {
                descriptor.AddEvent("pageChanged", OnPageChanged);
            }
            if (!string.IsNullOrEmpty(OnPageLoaded))
            {
                descriptor.AddEvent("pageLoaded", OnPageLoaded);
            }
            if (!string.IsNullOrEmpty(OnPageNavigating))
            {
                descriptor.AddEvent("pageNavigating", OnPageNavigating);
            }
            if (!string.IsNullOrEmpty(OnPageNavigated))
            {
                descriptor.AddEvent("pageNavigated", OnPageNavigated);
            }
            if (!string.IsNullOrEmpty(OnPageRepainted))
            {
                descriptor.AddEvent("pageRepainted", OnPageRepainted);
            }
            if (!string.IsNullOrEmpty(OnImageClosed))
            {
                descriptor.AddEvent("imageClosed", OnImageClosed);
            }
            if (!string.IsNullOrEmpty(OnServerFilesListed))
            {
                descriptor.AddEvent("serverFilesListed", OnServerFilesListed);
            }
            if (!string.IsNullOrEmpty(OnImageSaved))
            {
                descriptor.AddEvent("imageSaved", OnImageSaved);
            }
            if (!string.IsNullOrEmpty(OnRequestStarted))
            {
                descriptor.AddEvent("requestStarted", OnRequestStarted);
            }
            if (!string.IsNullOrEmpty(OnRequestFinished))
            {
                descriptor.AddEvent("requestFinished", OnRequestFinished);
            }
            if (!string.IsNullOrEmpty(OnProgressChanged))
            {
                descriptor.AddEvent("progressChanged", OnProgressChanged);
            }
            if (!string.IsNullOrEmpty(OnSelectionStarted))
            {
                descriptor.AddEvent("selectionStarted", OnSelectionStarted);
            }
            if (!string.IsNullOrEmpty(OnSelectionChanged))
            {
                descriptor.AddEvent("selectionChanged", OnSelectionChanged);
            }
            if (!string.IsNullOrEmpty(OnSelectionFinished))
            {
                descriptor.AddEvent("selectionFinished", OnSelectionFinished);
            }
            if (!string.IsNullOrEmpty(OnOCRCompleted))
            {
                // The OCR completion handler is attached to the client event named OCRStarted, not
                // a completion event, so it fires for whatever the client raises under that name.
                descriptor.AddEvent("OCRStarted", OnOCRCompleted);
            }
            if (!string.IsNullOrEmpty(OnOCRZonesCompleted))
            {
                descriptor.AddEvent("OCRZonesFinished", OnOCRZonesCompleted);
            }
            if (!string.IsNullOrEmpty(OnTextSelectionCompleted))
            {
                descriptor.AddEvent("textSelectionFinished", OnTextSelectionCompleted);
            }
            if (!string.IsNullOrEmpty(OnTextSearchCompleted))
            {
                descriptor.AddEvent("textSearchCompleted", OnTextSearchCompleted);
            }
            if (!string.IsNullOrEmpty(OnErrorOccurred))
            {
                descriptor.AddEvent("errorOccurred", OnErrorOccurred);
            }
            // The descriptor is built lazily when the enumerator is first advanced, so property
            // values are read at that moment, not when the method is called.
            yield return descriptor;
        }

        #endregion
    }
}
