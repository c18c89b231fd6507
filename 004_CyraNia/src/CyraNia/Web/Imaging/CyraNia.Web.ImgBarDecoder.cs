/*
 * Supplies the client-side script descriptor for the ImgBarDecoder control through a one-shot
 * enumerator. Its first MoveNext builds a single ScriptControlDescriptor from the owning control's
 * properties, then stores it as the current item. Later calls report that the sequence has ended.
 * The property and event keys come from StringTable lookups.
 */
namespace CyraNia.Web.Imaging {
    [System.Web.UI.ToolboxDataAttribute("<{0}:ImgBarDecoder runat=server></{0}:ImgBarDecoder>")]
    [System.Drawing.ToolboxBitmapAttribute(typeof(ImgBarDecoder), "ImgBarDecoder.ico")]
    [System.ComponentModel.LicenseProviderAttribute(typeof(ImgBarDecoder.ControlLicenseProvider))]
    [System.ComponentModel.DefaultPropertyAttribute("WebServiceUrl")]
    [System.ComponentModel.DesignerAttribute(typeof(ImgBarDecoderDesigner))]
    [System.Web.AspNetHostingPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,Level=System.Web.AspNetHostingPermissionLevel.Minimal)]
    [System.Web.AspNetHostingPermissionAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand,Level=System.Web.AspNetHostingPermissionLevel.Minimal)]
    public partial class ImgBarDecoder : System.Web.UI.Control, System.Web.UI.IScriptControl {
        private sealed partial class ScriptDescriptorEnumerator : System.Collections.Generic.IEnumerator<System.Web.UI.ScriptDescriptor>, System.Collections.Generic.IEnumerable<System.Web.UI.ScriptDescriptor>, System.Collections.IEnumerable, System.Collections.IEnumerator, System.IDisposable {
            /// <summary>
            /// Starts in the state passed in and records the creating thread's managed id; only
            /// state 0 makes MoveNext build a descriptor.
            /// </summary>
            [System.Diagnostics.DebuggerHiddenAttribute()]
            public ScriptDescriptorEnumerator(int initialState) {
                this.state = initialState;
                this.initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            }
            bool System.Collections.IEnumerator.MoveNext() {
                int currentState = this.state;
                // The decoder field must be set before the first MoveNext, because state 0 reads
                // the owner's properties without a null check.
                ImgBarDecoder owner = this.decoder;
                if ((currentState == 0)) {
                    // The state is marked finished before building, so if building throws, later
                    // calls return false instead of retrying.
                    this.state = -1;
                    // The client component type is the owner's runtime full type name, and the
                    // element id is its ClientID.
                    System.Web.UI.ScriptControlDescriptor descriptor = new System.Web.UI.ScriptControlDescriptor(owner.GetType().FullName, owner.ClientID);
                    if ((false == string.IsNullOrEmpty(owner.WebServiceUrl))) {
                        descriptor.AddProperty(StringTable.Get(-984055782), ((object)(owner.WebServiceUrl)));
                    }
                    // Client settings are always added, even when the URL and the handler names
                    // are empty.
                    descriptor.AddProperty(StringTable.Get(-984055698), ((object)(owner.clientSettings)));
                    if ((owner.license != null)) {
                        // The value is the license key followed by the validation code as an
                        // integer; for example, key "ABC" with code 42 gives "ABC42".
                        descriptor.AddProperty(StringTable.Get(-984055734), ((object)((owner.license.LicenseKey + System.Convert.ToInt32(owner.license.GetValidationCode()).ToString()))));
                    }
                    // Each client event handler is registered only when its handler name is
                    // neither null nor empty.
                    if ((false == string.IsNullOrEmpty(owner.OnScanResult))) {
                        descriptor.AddEvent(StringTable.Get(-984055719), owner.OnScanResult);
                    }
                    if ((false == string.IsNullOrEmpty(owner.OnScanFinished))) {
                        descriptor.AddEvent(StringTable.Get(-984054866), owner.OnScanFinished);
                    }
                    if ((false == string.IsNullOrEmpty(owner.OnRequestStarted))) {
                        descriptor.AddEvent(StringTable.Get(-984054851), owner.OnRequestStarted);
                    }
                    if ((false == string.IsNullOrEmpty(owner.OnRequestFinished))) {
                        descriptor.AddEvent(StringTable.Get(-984054890), owner.OnRequestFinished);
                    }
                    if ((false == string.IsNullOrEmpty(owner.OnErrorOccurred))) {
                        descriptor.AddEvent(StringTable.Get(-984054808), owner.OnErrorOccurred);
                    }
                    // Current is assigned before moving to state 1, so it holds the descriptor
                    // once MoveNext returns true.
                    this.current = descriptor;
                    this.state = 1;
                    return true;
                }
                else {
                    // State 1 and any other state end the sequence, so exactly one descriptor is
                    // ever yielded.
                    if ((currentState == 1)) {
                        this.state = -1;
                    }
                    return false;
                }
            }
        }
    }
}
