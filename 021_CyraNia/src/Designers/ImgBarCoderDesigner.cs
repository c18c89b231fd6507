using System.Web.UI;          //Namespace containing Control classes


using System.Web.UI.Design;   //Namespace containing other useful design-time classes
using System.ComponentModel;  //Namespace containing other useful classes

using System.Web.UI.HtmlControls; //Namespace containing the HTML Server controls classes

namespace Designers
{
    [System.Web.AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand,
                                        Level = System.Web.AspNetHostingPermissionLevel.Minimal)]
    [System.Web.AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand,
                                        Level = System.Web.AspNetHostingPermissionLevel.Minimal)]
    internal sealed class ImgBarCoderDesigner : ControlDesigner
    {



        #region Private fields (sub-controls)

        /// <summary>
        /// Typed as the barcode control despite its name. It is never assigned here, so it stays
        /// null.
        /// </summary>
        CyraNia.Web.Imaging.ImgBarCoder myHtmlIFrame = null;
        #endregion



        #region Methods


        /// <summary>
        /// Returns null instead of HTML, so what the editor shows depends on how the designer host
        /// handles a null result.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
            return null;
        }

        /// <summary>
        /// Calls the base method, so ControlDesigner's own setup for the component is
        /// performed.
        /// </summary>
        public override void Initialize(System.ComponentModel.IComponent component)
        { 
            base.Initialize(component);
          
        }



        /// <summary>
        /// Prevent resizing of the control in the WYSIWYG editor
        /// </summary>
        public override bool AllowResize
        {
            // The control's size cannot be changed by dragging in the design surface.
            get { return false; }
        }

        #endregion
          

    }
}
