/*
 * Gives the design surface a fixed preview for the image annotations control, which renders no
 * markup of its own. Initialize keeps the component cast to that control type, resizing is
 * switched off, and GetDesignTimeHtml returns a coloured table holding one preview image.
 */
using System.Web;
using System.Web.UI;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;
namespace Designers
{
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    sealed class ImgAnnotationsDesigner : ControlDesigner
    {
		private CyraNia.Web.Imaging.ImgAnnotations comp;
        public override bool AllowResize
        {
            get { return false; }
        }
        public override string GetDesignTimeHtml()
        {
            string html = default;
            // The image URL reuses the current request's scheme when an HttpContext exists, so an
            // https page keeps https, and falls back to http otherwise.
            html = "<table border='0' cellpadding='0' cellspacing='0' style='width:100%; height:100%; background-color:#EAD9AF'>" +
            "<tr>" +
            "<td valign='middle' align='center'>" +
                "<img src='" + (System.Web.HttpContext.Current != null ? System.Web.HttpContext.Current.Request.Url.Scheme : "http") + "://annotations-preview.example/tools/imgAnnotations/img/imgAnnotations2.png' align='middle' />";
            return html;
        }
        public override void Initialize(IComponent component)
        {
            // The cast throws InvalidCastException if this designer is attached to any other
            // component type.
            comp = (CyraNia.Web.Imaging.ImgAnnotations)component;
            base.Initialize(component);
        }
    }
}
