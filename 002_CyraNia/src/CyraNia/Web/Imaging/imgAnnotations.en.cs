using System;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
namespace CyraNia.Web.Imaging
{
    /// <summary>Represents an image component with annotations.</summary>
    [ToolboxData("<{0}:ImgAnnotations runat=server></{0}:ImgAnnotations>")]
    [Designer(typeof(Designers.ImgAnnotationsDesigner))]
    [Description("CyraNia Image Annotations Component.")]
    [ToolboxBitmap(typeof(ImgAnnotations), "ImgAnnotations.ico")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public partial class ImgAnnotations : System.Web.UI.Control, IScriptControl
    {
        /// <summary>
        /// These fields are never assigned in the shown code, so each stays null.
        /// </summary>
        string jsControlID, jsInstanceName;
        /// <summary>Creates a new instance of the ImgAnnotations class.</summary>
        public ImgAnnotations() { }
        /// <summary>Gets or sets the client annotation selected event.</summary>
        [DefaultValue("")]
        [Category("ImgAnnotations Client Events")]
        [Description("Gets or sets the client annotation selected event.")]
        public string OnAnnotationSelected { get; set; }
        /// <summary>Gets or sets the client annotation add event.</summary>
        [DefaultValue("")]
        [Category("ImgAnnotations Client Events")]
        [Description("Gets or sets the client annotation add event.")]
        public string OnAnnotationAdd { get; set; }
        /// <summary>Gets or sets the client annotation add completed event.</summary>
        [DefaultValue("")]
        [Category("ImgAnnotations Client Events")]
        [Description("Gets or sets the client annotation add completed event.")]
        public string OnAnnotationAddCompleted { get; set; }
        /// <summary>Gets or sets the client annotation deleted event.</summary>
        [DefaultValue("")]
        [Category("ImgAnnotations Client Events")]
        [Description("Gets or sets the client annotation deleted event.")]
        public string OnAnnotationDeleted { get; set; }
        /// <summary>Gets or sets the client annotation changed event.</summary>
        [DefaultValue("")]
        [Category("ImgAnnotations Client Events")]
        [Description("Gets or sets the client annotation changed event.")]
        public string OnAnnotationChanged { get; set; }
        /// <summary>Gets or sets the client annotation double click event.</summary>
        [DefaultValue("")]
        [Category("ImgAnnotations Client Events")]
        [Description("Gets or sets the client annotation double click event.")]
        public string OnAnnotationDoubleClick { get; set; }
        /// <summary>Gets or sets the client error occurred event.</summary>
        [DefaultValue("")]
        [Category("ImgAnnotations Client Events")]
        [Description("Gets or sets the client error occurred event.")]
        public string OnErrorOccurred { get; set; }
        /// <summary>
        /// Registers the control with the page's ScriptManager, which then asks for its script
        /// references and descriptors.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (ScriptManager.GetCurrent(Page) != null)
                ScriptManager.GetCurrent(Page).RegisterScriptControl(this);
        }
        /// <exclude />
        protected override void Render(HtmlTextWriter writer)
        {
            // No markup of its own: the descriptors are registered while the page renders.
            if (ScriptManager.GetCurrent(Page) != null)
                ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
        }
        /// <summary>Returns an enumeration of ScriptDescriptor objects representing ECMAScript (JavaScript) client components that should be emitted for this server control.</summary>
        /// <returns>An enumeration of ScriptDescriptor objects that can be used to generate an ECMAScript component.</returns>
        public IEnumerable<System.Web.UI.ScriptDescriptor> GetScriptDescriptors()
        {
            // No descriptors are produced, so the client properties above are never passed to the
            // browser by this method, and an enumeration of this method always comes back empty.
            yield break;
        }
        /// <summary>Returns an enumeration of ScriptReference objects that represent ECMAScript (JavaScript) libraries that should be loaded by the browser for this server control.</summary>
        /// <returns>An enumeration of ScriptReference objects that represent ECMAScript (JavaScript) libraries that should be loaded by the browser for this server control.</returns>
        public IEnumerable<System.Web.UI.ScriptReference> GetScriptReferences()
        {
            return new ScriptReference[] { new ScriptReference("CyraNia.Web.Imaging.ImgAnnotations.js", typeof(ImgAnnotations).Assembly.FullName) };
        }
    }
}
