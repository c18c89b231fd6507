// Stand-in for the browser component of CyraNia's MVC ImgThumbnails helper (its script is not in
// the tree): the helper's Render makes it on the element it writes, with the licence key; it
// keeps both and shows no thumbnail.
var CyraNia = CyraNia || {};
CyraNia.Web = CyraNia.Web || {};
CyraNia.Web.Imaging = CyraNia.Web.Imaging || {};
CyraNia.Web.Imaging.Mvc = CyraNia.Web.Imaging.Mvc || {};
CyraNia.Web.Imaging.Mvc.ImgThumbnails = function (id, licenseKey) {
    this.element = document.getElementById(id);
    this.licenseKey = licenseKey;
};
