// Stand-in: the WebResource registrations of the stand-in browser scripts beside this file (the
// controls' own scripts are not in the tree). Compiled into each web control assembly, which
// defines its constant and embeds its script under the name the control uses.
using System.Web.UI;

#if WEB_IMGANNOTATIONS
[assembly: WebResource("CyraNia.Web.Imaging.ImgAnnotations.js", "text/javascript")]
#endif
#if WEB_IMGBARDECODER
[assembly: WebResource("CyraNia.Web.Imaging.ImgBarDecoder.js", "text/javascript")]
#endif
#if WEB_IMGSCAN
[assembly: WebResource("CyraNia.Web.Imaging.ImgScan.js", "text/javascript")]
[assembly: WebResource("CyraNia.Web.Imaging.ImgScan.min.js", "text/javascript")]
#endif
#if WEB_IMGTHUMBNAILS
[assembly: WebResource("CyraNia.Web.Imaging.ImgThumbnails.js", "text/javascript")]
#endif
#if WEB_IMGEDIT
[assembly: WebResource("CyraNia.Web.Imaging.ImgEdit.js", "text/javascript")]
#endif
#if WEB_IMGBARCODER
[assembly: WebResource("CyraNia.Web.Imaging.ImgBarCoder.js", "text/javascript")]
#endif
#if WEB_IMAGING_MVC
[assembly: WebResource("CyraNia.Web.Imaging.Mvc.ImgThumbnails.js", "text/javascript")]
#endif
