/*
 * Backs a modal resize dialog that offers two modes: a percentage slider, or free resize with
 * typed pixel sizes. WPF loads the XAML through InitializeComponent and calls Connect once for
 * each named element, which stores the control and attaches its handlers. The slider and the two
 * check boxes update the public properties as the user works. The OK button validates input only
 * in free-resize mode, and on success sets DialogResult. The caller then reads IsFreeResize with
 * either ResizeValue or ResizeWidth and ResizeHeight.
 */
#pragma warning disable 1591

namespace CyraNia.WPF.ImageEditor {
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;

    /// <summary>
    /// The WPF build tasks generate the fields, properties, InitializeComponent and Connect from
    /// the XAML, while the handlers and validation below are written by hand in the same class.
    /// </summary>
    [DesignerGenerated, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DesignTimeVisible(false)]
    public class DlgResizeImage : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Mirrors cbFreeResize; when false, the OK button skips validation and the caller is
        /// expected to use ResizeValue.
        /// </summary>
        private bool m_IsFreeResize;

        /// <summary>
        /// Mirrors cbAspectRatio and selects which branch of CheckValues runs.
        /// </summary>
        private bool m_MaintainRatio;

        /// <summary>
        /// Scale factor taken from the slider as its value divided by ten; stays 0 until the slider
        /// raises ValueChanged.
        /// </summary>
        private float m_ResizeValue;

        /// <summary>
        /// Written only by OKButton_Click after CheckValues passes, so it keeps its last value when
        /// free resize is off.
        /// </summary>
        private int m_ResizeWidth;

        private int m_ResizeHeight;

        [AccessedThroughProperty("LayoutRoot")]
        private System.Windows.Controls.Grid _LayoutRoot;

        [AccessedThroughProperty("OKButton")]
        private System.Windows.Controls.Button _OKButton;

        [AccessedThroughProperty("CancelButton")]
        private System.Windows.Controls.Button _CancelButton;

        [AccessedThroughProperty("tbResizePercentage")]
        private System.Windows.Controls.TextBlock _tbResizePercentage;

        [AccessedThroughProperty("sldResizePercentage")]
        private System.Windows.Controls.Slider _sldResizePercentage;

        [AccessedThroughProperty("tbMaxValue")]
        private System.Windows.Controls.TextBlock _tbMaxValue;

        [AccessedThroughProperty("tbZeroValue")]
        private System.Windows.Controls.TextBlock _tbZeroValue;

        [AccessedThroughProperty("tbMinValue")]
        private System.Windows.Controls.TextBlock _tbMinValue;

        [AccessedThroughProperty("cbFreeResize")]
        private System.Windows.Controls.CheckBox _cbFreeResize;

        [AccessedThroughProperty("tbWidth")]
        private System.Windows.Controls.TextBlock _tbWidth;

        [AccessedThroughProperty("txtWidth")]
        private System.Windows.Controls.TextBox _txtWidth;

        [AccessedThroughProperty("tbHeight")]
        private System.Windows.Controls.TextBlock _tbHeight;

        [AccessedThroughProperty("txtHeight")]
        private System.Windows.Controls.TextBox _txtHeight;

        [AccessedThroughProperty("cbAspectRatio")]
        private System.Windows.Controls.CheckBox _cbAspectRatio;

        [AccessedThroughProperty("tbPercentage")]
        private System.Windows.Controls.TextBlock _tbPercentage;

        [AccessedThroughProperty("InputAlert")]
        private ControlAlert _InputAlert;

        private bool _contentLoaded;

        /// <summary>
        /// LoadComponent inside InitializeComponent runs Connect, so every control field is set and
        /// every handler attached before the constructor returns.
        /// </summary>
        public DlgResizeImage() {
            this.InitializeComponent();
        }

        public bool IsFreeResize {
            get {
                return this.m_IsFreeResize;
            }
            set {
                this.m_IsFreeResize = value;
            }
        }

        public bool MaintainRatio {
            get {
                return this.m_MaintainRatio;
            }
            set {
                this.m_MaintainRatio = value;
            }
        }

        public float ResizeValue {
            get {
                return this.m_ResizeValue;
            }
            set {
                this.m_ResizeValue = value;
            }
        }

        public int ResizeWidth {
            get {
                return this.m_ResizeWidth;
            }
            set {
                this.m_ResizeWidth = value;
            }
        }

        public int ResizeHeight {
            get {
                return this.m_ResizeHeight;
            }
            set {
                this.m_ResizeHeight = value;
            }
        }

        /// <summary>
        /// Converts the slider position to a factor and shows it as a change relative to the
        /// original size. For example, a value of 15 gives ResizeValue 1.5 and the text "50%", 10
        /// gives "0%", and 5 gives "-50%".
        /// </summary>
        private void sldResizePercentage_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e) {
            this.ResizeValue = System.Convert.ToSingle((e.NewValue / 10));
            // Connect assigns tbPercentage (id 15) after it attaches this handler to the slider
            // (id 5), so a ValueChanged raised while the XAML is still loading would find it null.
            if ((this.tbPercentage != null)) {
                this.tbPercentage.Text = (System.Convert.ToString(((this.ResizeValue * 100F) - 100F)) + "%");
            }

        }

        /// <summary>
        /// The text boxes are made read-only before they are cleared. Setting cbAspectRatio to
        /// unchecked raises cbAspectRatio_Unchecked when it was checked, and that handler resets
        /// MaintainRatio along with the mode.
        /// </summary>
        private void cbFreeResize_Unchecked(object sender, System.Windows.RoutedEventArgs e) {
            this.EnableControls(false);
            this.ClearControls();
            this.IsFreeResize = false;
        }

        /// <summary>
        /// Only unlocks the inputs; values left in the boxes are kept until the box is unchecked
        /// again.
        /// </summary>
        private void cbFreeResize_Checked(object sender, System.Windows.RoutedEventArgs e) {
            this.EnableControls(true);
            this.IsFreeResize = true;
        }

        private void cbAspectRatio_Checked(object sender, System.Windows.RoutedEventArgs e) {
            this.MaintainRatio = true;
        }

        private void cbAspectRatio_Unchecked(object sender, System.Windows.RoutedEventArgs e) {
            this.MaintainRatio = false;
        }

        /// <summary>
        /// In free-resize mode a failed CheckValues leaves DialogResult unset, so the dialog stays
        /// open showing the alert. Convert.ToInt32 here parses the same text that int.TryParse has
        /// just accepted, including any "0" that CheckValues filled in.
        /// </summary>
        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (this.IsFreeResize) {
                if (this.CheckValues()) {
                    this.ResizeWidth = System.Convert.ToInt32(this.txtWidth.Text);
                    this.ResizeHeight = System.Convert.ToInt32(this.txtHeight.Text);
                    this.DialogResult = true;
                }

            } else {
                // In percentage mode there is nothing to validate, because ResizeValue already
                // holds the slider factor.
                this.DialogResult = true;
            }

        }

        /// <summary>
        /// Setting DialogResult to false returns false to the caller of ShowDialog.
        /// </summary>
        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.DialogResult = false;
        }

        /// <summary>
        /// Attached to PreviewKeyDown of both size boxes, so marking a key handled stops it before
        /// the TextBox sees it. Only the top-row digits D0 to D9 and Backspace get through, which
        /// blocks numpad digits, Delete and the arrow keys. Text that does not arrive by key press,
        /// such as pasted text, is not filtered here, and that is why CheckValues still parses the
        /// fields.
        /// </summary>
        private void OnlyNumbers(object sender, System.Windows.Input.KeyEventArgs e) {
            if (((e.Key >= System.Windows.Input.Key.D0) 
                        && (e.Key <= System.Windows.Input.Key.D9)) 
                        || (e.Key == System.Windows.Input.Key.Back)) {
                e.Handled = false;
            } else {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Uses IsReadOnly rather than IsEnabled on the text boxes, which keeps them visible and
        /// focusable but not editable; the aspect check box is disabled outright.
        /// </summary>
        private void EnableControls(bool Value) {
            this.txtWidth.IsReadOnly = !Value;
            this.txtHeight.IsReadOnly = !Value;
            this.cbAspectRatio.IsEnabled = Value;
        }

        /// <summary>
        /// Empties both size boxes and unchecks the aspect box so that a later free resize starts
        /// from blank input.
        /// </summary>
        private void ClearControls() {
            this.txtWidth.Text = "";
            this.txtHeight.Text = "";
            this.cbAspectRatio.IsChecked = false;
        }

        /// <summary>
        /// Shows the first failing rule in InputAlert and returns false; returns true when the
        /// input is acceptable.
        /// </summary>
        private bool CheckValues() {
            int width;
            int height;
            // With the ratio kept, one size may be left empty. Both empty is an error, and
            // otherwise an empty field becomes "0". For example, width "800" with height "" passes
            // as 800 by 0. This branch has no lower bound, so zero values reach ResizeWidth or
            // ResizeHeight.
            if (this.MaintainRatio) {
                if ((Operators.CompareString(this.txtWidth.Text, "", false) == 0) 
                            && (Operators.CompareString(this.txtHeight.Text, "", false) == 0)) {
                    this.InputAlert.ErrorMessage = "Please specify one of the size values.";
                    this.InputAlert.Show();
                    return false;
                }

                // This write changes the visible text box, so the "0" stays on screen if the
                // dialog remains open.
                if ((Operators.CompareString(this.txtWidth.Text, "", false) == 0)) {
                    this.txtWidth.Text = "0";
                }

                if ((Operators.CompareString(this.txtHeight.Text, "", false) == 0)) {
                    this.txtHeight.Text = "0";
                }

                // Catches text that is not a valid Int32, such as pasted non-digits or a number
                // too large for int like "99999999999". The parsed values themselves go unused in
                // this branch.
                if (!int.TryParse(this.txtWidth.Text, out width) 
                            || !int.TryParse(this.txtHeight.Text, out height)) 
                            {
                    this.InputAlert.ErrorMessage = "Please enter whole numbers for the size values.";
                    this.InputAlert.Show();
                    return false;
                }

            } else {
                // Empty fields are rejected before the conversions below, so the parsing never
                // gets empty text here. Width is reported before height.
                if ((Operators.CompareString(this.txtWidth.Text, "", false) == 0)) 
                            {
                    this.InputAlert.ErrorMessage = "Please specify a width value.";
                    this.InputAlert.Show();
                    return false;
                }

                if ((Operators.CompareString(this.txtHeight.Text, "", false) == 0)) 
                            {
                    this.InputAlert.ErrorMessage = "Please specify a height value.";
                    this.InputAlert.Show();
                    return false;
                }

                if (!int.TryParse(this.txtWidth.Text, out width) 
                            || !int.TryParse(this.txtHeight.Text, out height)) 
                            {
                    this.InputAlert.ErrorMessage = "Please enter whole numbers for the size values.";
                    this.InputAlert.Show();
                    return false;
                }

                // Free resize without the ratio needs both sizes to be at least 1, so a typed "0"
                // or "000" is rejected here.
                if (((width < 1) 
                            || (height < 1))) 
                            {
                    this.InputAlert.ErrorMessage = "The free resize values must be higher than zero.";
                    this.InputAlert.Show();
                    return false;
                }

            }

            // Close is called on the alert only on success, after an earlier failed attempt may
            // have shown it.
            this.InputAlert.Close();
            return true;
        }

        /// <summary>
        /// LayoutRoot Property
        /// </summary>
        internal virtual System.Windows.Controls.Grid LayoutRoot {
            // This accessor and the generated ones below only store and return the element that
            // Connect assigns.
            get {
                return this._LayoutRoot;
            }
            // Synchronized makes each generated setter lock on the dialog instance while it
            // assigns the field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._LayoutRoot = value;
            }
        }

        /// <summary>
        /// OKButton Property
        /// </summary>
        internal virtual System.Windows.Controls.Button OKButton {
            get {
                return this._OKButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._OKButton = value;
            }
        }

        /// <summary>
        /// CancelButton Property
        /// </summary>
        internal virtual System.Windows.Controls.Button CancelButton {
            get {
                return this._CancelButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._CancelButton = value;
            }
        }

        /// <summary>
        /// tbResizePercentage Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBlock tbResizePercentage {
            get {
                return this._tbResizePercentage;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._tbResizePercentage = value;
            }
        }

        /// <summary>
        /// sldResizePercentage Property
        /// </summary>
        internal virtual System.Windows.Controls.Slider sldResizePercentage {
            get {
                return this._sldResizePercentage;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._sldResizePercentage = value;
            }
        }

        /// <summary>
        /// tbMaxValue Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBlock tbMaxValue {
            get {
                return this._tbMaxValue;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._tbMaxValue = value;
            }
        }

        /// <summary>
        /// tbZeroValue Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBlock tbZeroValue {
            get {
                return this._tbZeroValue;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._tbZeroValue = value;
            }
        }

        /// <summary>
        /// tbMinValue Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBlock tbMinValue {
            get {
                return this._tbMinValue;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._tbMinValue = value;
            }
        }

        /// <summary>
        /// cbFreeResize Property
        /// </summary>
        internal virtual System.Windows.Controls.CheckBox cbFreeResize {
            get {
                return this._cbFreeResize;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._cbFreeResize = value;
            }
        }

        /// <summary>
        /// tbWidth Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBlock tbWidth {
            get {
                return this._tbWidth;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._tbWidth = value;
            }
        }

        /// <summary>
        /// txtWidth Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBox txtWidth {
            get {
                return this._txtWidth;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._txtWidth = value;
            }
        }

        /// <summary>
        /// tbHeight Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBlock tbHeight {
            get {
                return this._tbHeight;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._tbHeight = value;
            }
        }

        /// <summary>
        /// txtHeight Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBox txtHeight {
            get {
                return this._txtHeight;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._txtHeight = value;
            }
        }

        /// <summary>
        /// cbAspectRatio Property
        /// </summary>
        internal virtual System.Windows.Controls.CheckBox cbAspectRatio {
            get {
                return this._cbAspectRatio;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._cbAspectRatio = value;
            }
        }

        /// <summary>
        /// tbPercentage Property
        /// </summary>
        internal virtual System.Windows.Controls.TextBlock tbPercentage {
            get {
                return this._tbPercentage;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._tbPercentage = value;
            }
        }

        /// <summary>
        /// InputAlert Property
        /// </summary>
        internal virtual ControlAlert InputAlert {
            get {
                return this._InputAlert;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                this._InputAlert = value;
            }
        }

        /// <summary>
        /// _contentLoaded makes repeated calls harmless: the XAML resource is parsed into this
        /// window only once, and LoadComponent calls Connect for each connection id.
        /// </summary>
        [DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (!_contentLoaded) {
                _contentLoaded = true;
                System.Uri resourceLocater = new System.Uri("/IC.WPF.ImageEditor;component/dialogs/dlgresizeimage.xaml", System.UriKind.Relative)
                ;
                System.Windows.Application.LoadComponent(this, resourceLocater);
            }

        }

        /// <summary>
        /// Binds a delegate of the given type to the named instance method of this window.
        /// </summary>
        [DebuggerNonUserCode()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        /// <summary>
        /// Each connectionId matches one named element in the XAML. The matching branch casts
        /// target, stores it in its property, attaches any handlers, and returns. Handlers are
        /// attached as each element arrives, so an event can fire before later elements are
        /// connected, which is the case the tbPercentage null check covers.
        /// </summary>
        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Connect(int connectionId, object target) {
            if ((connectionId == 1)) {
                this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
                return;
            }
            if ((connectionId == 2)) {
                this.OKButton = ((System.Windows.Controls.Button)(target));

                this.OKButton.Click += new System.Windows.RoutedEventHandler(this.OKButton_Click);

                return;
            }
            if ((connectionId == 3)) {
                this.CancelButton = ((System.Windows.Controls.Button)(target));

                this.CancelButton.Click += new System.Windows.RoutedEventHandler(this.CancelButton_Click);

                return;
            }
            if ((connectionId == 4)) {
                this.tbResizePercentage = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            if ((connectionId == 5)) {
                this.sldResizePercentage = ((System.Windows.Controls.Slider)(target));

                this.sldResizePercentage.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.sldResizePercentage_ValueChanged);

                return;
            }
            if ((connectionId == 6)) {
                this.tbMaxValue = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            if ((connectionId == 7)) {
                this.tbZeroValue = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            if ((connectionId == 8)) {
                this.tbMinValue = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            if ((connectionId == 9)) {
                this.cbFreeResize = ((System.Windows.Controls.CheckBox)(target));

                this.cbFreeResize.Checked += new System.Windows.RoutedEventHandler(this.cbFreeResize_Checked);

                this.cbFreeResize.Unchecked += new System.Windows.RoutedEventHandler(this.cbFreeResize_Unchecked);

                return;
            }
            if ((connectionId == 10)) {
                this.tbWidth = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            if ((connectionId == 11)) {
                this.txtWidth = ((System.Windows.Controls.TextBox)(target));

                this.txtWidth.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnlyNumbers);

                return;
            }
            if ((connectionId == 12)) {
                this.tbHeight = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            if ((connectionId == 13)) {
                this.txtHeight = ((System.Windows.Controls.TextBox)(target));

                this.txtHeight.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnlyNumbers);

                return;
            }
            if ((connectionId == 14)) {
                this.cbAspectRatio = ((System.Windows.Controls.CheckBox)(target));

                this.cbAspectRatio.Checked += new System.Windows.RoutedEventHandler(this.cbAspectRatio_Checked);

                this.cbAspectRatio.Unchecked += new System.Windows.RoutedEventHandler(this.cbAspectRatio_Unchecked);

                return;
            }
            if ((connectionId == 15)) {
                this.tbPercentage = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            if ((connectionId == 16)) {
                this.InputAlert = ((ControlAlert)(target));
                return;
            }
            // Reached only for an id that none of the sixteen branches handle, and it marks the
            // content as loaded.
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
