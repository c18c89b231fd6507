using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI.Design;

namespace CyraNia.Web
{
	/// <summary>
	/// Design-time helper of ImgEdit: the control renders only the element its client component
	/// fills, so the page editor shows the control's name in its place.
	/// </summary>
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
	AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	internal sealed class ImgEditDesigner : ControlDesigner
	{
		public override bool AllowResize
		{
			get { return true; }
		}

		public override string GetDesignTimeHtml()
		{
			return CreatePlaceHolderDesignTimeHtml("ImgEdit");
		}
	}
}
