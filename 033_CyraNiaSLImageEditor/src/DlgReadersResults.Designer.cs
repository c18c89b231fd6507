#pragma warning disable 1591

namespace CyraNia.SL.ImageEditor
{
    partial class DlgReadersResults
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.Button OKButton;
        internal global::System.Windows.Controls.Button CancelButton;
        internal global::System.Windows.Controls.TextBox txtOCRResult;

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
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/CyraNia.SL.ImageEditor;component/Dialogs/DlgReadersResults.xaml", global::System.UriKind.Relative));
            this.LayoutRoot = ((global::System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.OKButton = ((global::System.Windows.Controls.Button)(this.FindName("OKButton")));
            this.CancelButton = ((global::System.Windows.Controls.Button)(this.FindName("CancelButton")));
            this.txtOCRResult = ((global::System.Windows.Controls.TextBox)(this.FindName("txtOCRResult")));
        }
    }
}

#pragma warning restore 1591
