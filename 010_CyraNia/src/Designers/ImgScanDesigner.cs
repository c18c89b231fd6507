/*
 * Gives ImgScan its design-surface view. The control cannot be resized and is shown as plain text
 * with its ID, because ImgScan's Render writes nothing in design mode.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;

namespace Designers
{
	[AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level=AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level=AspNetHostingPermissionLevel.Minimal)]
	internal sealed class ImgScanDesigner : ControlDesigner
	{
		private CyraNia.Web.Imaging.ImgScan imgScan;
				
		public ImgScanDesigner(): base()
		{ 
		}

		public override bool AllowResize
		{
			get { return false; }
		}
		
		public override string GetDesignTimeHtml()
		{
			// Component is the ImgScan this designer was attached to through the Designer
			// attribute.
			this.imgScan = this.Component as CyraNia.Web.Imaging.ImgScan;
			return "Control ID: " + imgScan.ID;
		}
		
		public override void Initialize(IComponent oComponent)
		{
			base.Initialize(oComponent);
		}
	}
}
