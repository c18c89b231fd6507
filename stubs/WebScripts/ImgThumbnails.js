// Stand-in for the browser component of CyraNia's Web Forms ImgThumbnails control (its script is not in the
// tree): registers the client type the control's script descriptor names, with the properties
// and events the descriptor sets, so that a page with the control loads; it shows no thumbnail and calls no service.
Type.registerNamespace("CyraNia.Web.Imaging");
CyraNia.Web.Imaging.ImgThumbnails = function (element) {
    CyraNia.Web.Imaging.ImgThumbnails.initializeBase(this, element ? [element] : []);
};
(function (type, properties, events) {
    for (var i = 0; i < properties.length; i++) (function (name) {
        type.prototype["get_" + name] = function () { return this["_" + name]; };
        type.prototype["set_" + name] = function (value) { this["_" + name] = value; };
    })(properties[i]);
    for (var j = 0; j < events.length; j++) (function (name) {
        type.prototype["add_" + name] = function (handler) { this.get_events().addHandler(name, handler); };
        type.prototype["remove_" + name] = function (handler) { this.get_events().removeHandler(name, handler); };
    })(events[j]);
})(CyraNia.Web.Imaging.ImgThumbnails, ["licenseKeys"], ["thumbnailLoaded", "thumbnailSelected", "thumbnailClicked", "thumbnailDblClicked", "thumbnailDragStart", "thumbnailDragEnd", "dragStart", "dragEnd", "requestStarted", "requestFinished", "errorOccurred"]);
CyraNia.Web.Imaging.ImgThumbnails.registerClass("CyraNia.Web.Imaging.ImgThumbnails", Sys.UI.Control);
if (typeof (Sys) !== "undefined") Sys.Application.notifyScriptLoaded();
