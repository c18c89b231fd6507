// Stand-in for the browser component of CyraNia's Web Forms ImgScan control (its script is not in
// the tree; the control embeds it as ImgScan.js and ImgScan.min.js): registers the client type the
// control's script descriptor names, with the properties it sets, the handler setters its start-up
// script calls and the scanner object whose element that script places in the element named by
// the key; it reaches no scanner agent and calls no service.
Type.registerNamespace("CyraNia.Web.Imaging");
CyraNia.Web.Imaging.ImgScan = function (element) {
    CyraNia.Web.Imaging.ImgScan.initializeBase(this, [element]);
    this._dotNetObject = { _element: document.createElement("span") };
};
CyraNia.Web.Imaging.ImgScan.prototype = {
    // The descriptor's "id" is the licence key: the element of that id holds the scanner object.
    set_id: function (value) {
        this._key = value;
        var holder = document.createElement("span");
        holder.id = value;
        this.get_element().appendChild(holder);
    },
    get_key: function () { return this._key; },
    get_dotNetObject: function () { return this._dotNetObject; }
};
(function (type, properties) {
    for (var i = 0; i < properties.length; i++) (function (name) {
        type.prototype["get_" + name] = function () { return this["_" + name]; };
        type.prototype["set_" + name] = function (value) { this["_" + name] = value; };
        if (name.indexOf("on") === 0) // the start-up script's set_ScanStarted, ... for onScanStarted, ...
            type.prototype["set_" + name.substring(2)] = type.prototype["set_" + name];
    })(properties[i]);
})(CyraNia.Web.Imaging.ImgScan, ["webServiceUrl", "onSocketStatusChanged", "onScanStarted", "onScanFinished", "onScanPageStarted", "onScanPageFinished", "onScanImageSplitted", "onRequestStarted", "onRequestFinished", "onErrorOccurred"]);
CyraNia.Web.Imaging.ImgScan.registerClass("CyraNia.Web.Imaging.ImgScan", Sys.UI.Control);
if (typeof (Sys) !== "undefined") Sys.Application.notifyScriptLoaded();
