#pragma warning disable 1591

namespace CyraNia.SL.ImageEditor
{
    partial class DlgPageManager
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.Button OKButton;
        internal global::System.Windows.Controls.Button CancelButton;
        internal global::System.Windows.Controls.TextBlock tbStartPage;
        internal global::System.Windows.Controls.TextBox txtStartPage;
        internal ControlAlert caStartPage;
        internal global::System.Windows.Controls.TextBlock tbFrom;
        internal global::System.Windows.Controls.TextBox txtFrom;
        internal ControlAlert caFrom;
        internal global::System.Windows.Controls.TextBlock tbTo;
        internal global::System.Windows.Controls.TextBox txtTo;
        internal ControlAlert caTo;
        internal global::System.Windows.Controls.TextBlock tbImageFileName;
        internal global::System.Windows.Controls.TextBox txtImageFileName;
        internal ControlAlert caImageFileName;
        internal global::System.Windows.Controls.Button btnOpen;

        private bool _contentLoaded;

        /// <summary>
        /// Executes the initialize component.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/CyraNia.SL.ImageEditor;component/Dialogs/DlgPageManager.xaml", global::System.UriKind.Relative));
            this.LayoutRoot = ((global::System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.OKButton = ((global::System.Windows.Controls.Button)(this.FindName("OKButton")));
            this.CancelButton = ((global::System.Windows.Controls.Button)(this.FindName("CancelButton")));
            this.tbStartPage = ((global::System.Windows.Controls.TextBlock)(this.FindName("tbStartPage")));
            this.txtStartPage = ((global::System.Windows.Controls.TextBox)(this.FindName("txtStartPage")));
            this.caStartPage = ((ControlAlert)(this.FindName("caStartPage")));
            this.tbFrom = ((global::System.Windows.Controls.TextBlock)(this.FindName("tbFrom")));
            this.txtFrom = ((global::System.Windows.Controls.TextBox)(this.FindName("txtFrom")));
            this.caFrom = ((ControlAlert)(this.FindName("caFrom")));
            this.tbTo = ((global::System.Windows.Controls.TextBlock)(this.FindName("tbTo")));
            this.txtTo = ((global::System.Windows.Controls.TextBox)(this.FindName("txtTo")));
            this.caTo = ((ControlAlert)(this.FindName("caTo")));
            this.tbImageFileName = ((global::System.Windows.Controls.TextBlock)(this.FindName("tbImageFileName")));
            this.txtImageFileName = ((global::System.Windows.Controls.TextBox)(this.FindName("txtImageFileName")));
            this.caImageFileName = ((ControlAlert)(this.FindName("caImageFileName")));
            this.btnOpen = ((global::System.Windows.Controls.Button)(this.FindName("btnOpen")));
        }
    }
}

#pragma warning restore 1591
