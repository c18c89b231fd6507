/*
 * Builds the one client-side descriptor that this script control hands to its browser component: a
 * ScriptControlDescriptor keyed by the control's full type name and ClientID, carrying properties
 * and client event handler names. The service URL and a combined licence string are added only
 * when present, four display settings are always added, and each event handler is added only when
 * its name is non-empty. Because the getter is an iterator, its body runs only when the sequence
 * is enumerated, so every property is read at that moment rather than when the getter is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.Handlers;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using CyraNia.Environment;

namespace CyraNia.Web.Imaging
{
    #region ImgEdit
    ///<summary>
    ///The <b>ImgEdit</b> control is a script control that hands its service address, licence data,
    ///display settings and client-side event handlers over to its client-side component.
    ///</summary>
    [ToolboxData("<{0}:ImgEdit runat=server></{0}:ImgEdit>")]
    [LicenseProvider(typeof(ImgEdit.y))]
    [DefaultProperty("WebServiceUrl")]
    [Designer(typeof(b))]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [ToolboxBitmap(typeof(ImgEdit), "ImgEdit.ico")]
    public partial class ImgEdit: Control, IScriptControl {
        /// <summary>
        ///<para>Builds the script descriptor of the client-side component.</para>
        ///</summary>
        private IEnumerable<ScriptDescriptor> ScriptDescriptors {
            get {
                // GetType().FullName names the client type, so a subclass registers under its own
                // full type name, and ClientID binds the component to the rendered element's id.
                ScriptControlDescriptor descriptor = new ScriptControlDescriptor(GetType().FullName, ClientID);
                // A null or empty URL adds no property at all, rather than sending an empty
                // string.
                if (!string.IsNullOrEmpty(WebServiceUrl)) {
                    descriptor.AddProperty(g.at(1602662853), WebServiceUrl);
                }
                // When cg is null, the licence property is left out entirely.
                if (cg != null) {
                    string licenseKey = cg.LicenseKey;
                    // Convert.ToInt32 throws if the value cannot be converted or lies outside
                    // Int32 range, and that exception would surface while the descriptors are
                    // being enumerated.
                    int first = Convert.ToInt32(cg.dl());
                    string firstText = first.ToString();
                    int second = Convert.ToInt32(cg.cv());
                    // The licence string is the key followed by the decimal text of both integers,
                    // with no separators. For example, key "K" with 3 and 12 gives "K312".
                    descriptor.AddProperty(g.at(1602662873), string.Concat(licenseKey, firstText, second.ToString()));
                }
                // These four display settings are sent unconditionally, so the client receives
                // them even when they hold their default values.
                descriptor.AddProperty(g.at(1602662892), DropShadow);
                descriptor.AddProperty(g.at(1602662909), ImageBorderColor);
                descriptor.AddProperty(g.at(1602662932), ImageSelectionStroke);
                descriptor.AddProperty(g.at(1602662963), ImageSelectionColor);
                // Each handler is a client-side function name. Only names that are non-null and
                // non-empty are registered, so unset events get no entry on the client. The same
                // pattern repeats for every event below.
                if (!string.IsNullOrEmpty(OnConnectionStatusChanged)) {
                    descriptor.AddEvent(g.at(1602662985), OnConnectionStatusChanged);
                }
                if (!string.IsNullOrEmpty(OnImageLoaded)) {
                    descriptor.AddEvent(g.at(1602663019), OnImageLoaded);
                }
                if (!string.IsNullOrEmpty(OnImageChanged)) {
                    descriptor.AddEvent(g.at(1602663033), OnImageChanged);
                }
                if (!string.IsNullOrEmpty(OnPageDisplayed)) {
                    descriptor.AddEvent(g.at(1602663052), OnPageDisplayed);
                }
                if (!string.IsNullOrEmpty(OnPageChanged)) {
                    descriptor.AddEvent(g.at(1602663072), OnPageChanged);
                }
                if (!string.IsNullOrEmpty(OnPageLoaded)) {
                    descriptor.AddEvent(g.at(1602663094), OnPageLoaded);
                }
                if (!string.IsNullOrEmpty(OnPageNavigating)) {
                    descriptor.AddEvent(g.at(1602663111), OnPageNavigating);
                }
                if (!string.IsNullOrEmpty(OnPageNavigated)) {
                    descriptor.AddEvent(g.at(1602663128), OnPageNavigated);
                }
                if (!string.IsNullOrEmpty(OnPageRepainted)) {
                    descriptor.AddEvent(g.at(1602663148), OnPageRepainted);
                }
                if (!string.IsNullOrEmpty(OnImageClosed)) {
                    descriptor.AddEvent(g.at(1602663168), OnImageClosed);
                }
                if (!string.IsNullOrEmpty(OnServerFilesListed)) {
                    descriptor.AddEvent(g.at(1602663190), OnServerFilesListed);
                }
                if (!string.IsNullOrEmpty(OnImageSaved)) {
                    descriptor.AddEvent(g.at(1602663223), OnImageSaved);
                }
                if (!string.IsNullOrEmpty(OnRequestStarted)) {
                    descriptor.AddEvent(g.at(1602663236), OnRequestStarted);
                }
                if (!string.IsNullOrEmpty(OnRequestFinished)) {
                    descriptor.AddEvent(g.at(1602663257), OnRequestFinished);
                }
                if (!string.IsNullOrEmpty(OnProgressChanged)) {
                    descriptor.AddEvent(g.at(1602663283), OnProgressChanged);
                }
                if (!string.IsNullOrEmpty(OnSelectionStarted)) {
                    descriptor.AddEvent(g.at(1602663301), OnSelectionStarted);
                }
                if (!string.IsNullOrEmpty(OnSelectionChanged)) {
                    descriptor.AddEvent(g.at(1602663324), OnSelectionChanged);
                }
                if (!string.IsNullOrEmpty(OnSelectionFinished)) {
                    descriptor.AddEvent(g.at(1602663351), OnSelectionFinished);
                }
                // The OCR, zone and text events follow the same rule: nothing is sent unless a
                // handler name was assigned.
                if (!string.IsNullOrEmpty(OnOCRCompleted)) {
                    descriptor.AddEvent(g.at(1602663375), OnOCRCompleted);
                }
                if (!string.IsNullOrEmpty(OnOCRZonesCompleted)) {
                    descriptor.AddEvent(g.at(1602663394), OnOCRZonesCompleted);
                }
                if (!string.IsNullOrEmpty(OnTextSelectionCompleted)) {
                    descriptor.AddEvent(g.at(1602663418), OnTextSelectionCompleted);
                }
                if (!string.IsNullOrEmpty(OnTextSearchCompleted)) {
                    descriptor.AddEvent(g.at(1602663447), OnTextSearchCompleted);
                }
                // The error handler is registered last. The order of AddEvent calls only sets the
                // order in which entries are added to the descriptor.
                if (!string.IsNullOrEmpty(OnErrorOccurred)) {
                    descriptor.AddEvent(g.at(1602663469), OnErrorOccurred);
                }
                // Only one descriptor is yielded, and each new enumeration builds a fresh one from
                // the current property values.
                yield return descriptor;
            }
        }
    }
    #endregion
}
