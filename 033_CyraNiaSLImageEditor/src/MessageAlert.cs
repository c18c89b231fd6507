/*
 * A modal child window that shows a caption, a message, one of four icons, and either an OK button
 * alone or OK and Cancel together. The constructor runs InitializeComponent once. That loads the
 * XAML, stores the named elements through the internal properties, and attaches the two click
 * handlers. The four-argument Show fills those elements and then opens the window. Each button
 * sets DialogResult, which the base ChildWindow uses to close itself, so callers read the outcome
 * from that value.
 */
#pragma warning disable 0108
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
namespace CyraNia.SL.ImageEditor {
    [global::System.ComponentModel.DesignTimeVisibleAttribute(false)]
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGeneratedAttribute()]
    public class MessageAlert : ChildWindow {
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughPropertyAttribute("LayoutRoot")]
        private Grid _LayoutRoot;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughPropertyAttribute("ContentStackPanel")]
        private StackPanel _ContentStackPanel;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughPropertyAttribute("AlertImage")]
        private System.Windows.Controls.Image _AlertImage;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughPropertyAttribute("AlertText")]
        private TextBlock _AlertText;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughPropertyAttribute("OKButton")]
        private Button _OKButton;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughPropertyAttribute("CancelButton")]
        private Button _CancelButton;
        
        /// <summary>
        /// Set on the first InitializeComponent call so that later calls return early instead of
        /// loading the XAML again and adding each click handler a second time.
        /// </summary>
        private bool _contentLoaded;

        public MessageAlert() {
            // The element properties stay null until this call finds them, so Show and both click
            // handlers depend on it having run.
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Show maps each member to one image in the Images resources: Alert to Alert.png, Error to
        /// Error.png, Information to Info.png and Question to Help.png.
        /// </summary>
        public enum MessageIcon {
            
            Information,
            
            Alert,
            
            Error,
            
            Question,
        }
        
        /// <summary>
        /// OK collapses the Cancel button and OKCancel makes it visible.
        /// </summary>
        public enum MessageButtons {
            
            OK,
            
            OKCancel,
        }
        
        /// <summary>
        /// Because an instance can be shown more than once, a value outside the listed cases leaves
        /// the previous image or Cancel visibility in place. For example, Show("Save",
        /// "Overwrite?", MessageIcon.Question, MessageButtons.OKCancel) sets the title to Save,
        /// loads Help.png and shows Cancel.
        /// </summary>
        public void Show(string Caption, string Message, MessageIcon Icon, MessageButtons Buttons) {
            this.Title = Caption;
            this.AlertText.Text = Message;
            switch (Icon) {
                case MessageIcon.Alert:
                    this.AlertImage.Source = (ImageSource)(CyraNia.SL.Utilities.Helper.GetResourceImage("Images", "Alert.png"));
                    break;
                case MessageIcon.Error:
                    this.AlertImage.Source = (ImageSource)(CyraNia.SL.Utilities.Helper.GetResourceImage("Images", "Error.png"));
                    break;
                case MessageIcon.Information:
                    this.AlertImage.Source = (ImageSource)(CyraNia.SL.Utilities.Helper.GetResourceImage("Images", "Info.png"));
                    break;
                case MessageIcon.Question:
                    this.AlertImage.Source = (ImageSource)(CyraNia.SL.Utilities.Helper.GetResourceImage("Images", "Help.png"));
                    break;
            }
            switch (Buttons) {
                case MessageButtons.OK:
                    // Collapsed also removes the button from layout, so the button panel does not
                    // keep an empty gap where Cancel was.
                    this.CancelButton.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageButtons.OKCancel:
                    this.CancelButton.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
            // Calls the parameterless ChildWindow.Show, which returns as soon as the window opens,
            // so the caller learns the choice only later through DialogResult.
            this.Show();
        }
        
        private void OKButton_Click(object sender, RoutedEventArgs e) {
            // Setting DialogResult closes the ChildWindow and reports true for OK.
            this.DialogResult = true;
        }
        
        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            // Closes the window with false, which the caller can tell apart from OK.
            this.DialogResult = false;
        }
        
        /// <summary>
        /// Each element property only wraps its field. The setters are synchronized and lock on the
        /// instance, while the getters take no lock.
        /// </summary>
        internal virtual Grid LayoutRoot {
            get {
                return this._LayoutRoot;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                this._LayoutRoot = value;
            }
        }
        
        internal virtual StackPanel ContentStackPanel {
            get {
                return this._ContentStackPanel;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                this._ContentStackPanel = value;
            }
        }
        
        internal virtual System.Windows.Controls.Image AlertImage {
            get {
                return this._AlertImage;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                this._AlertImage = value;
            }
        }
        
        internal virtual TextBlock AlertText {
            get {
                return this._AlertText;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                this._AlertText = value;
            }
        }
        
        internal virtual Button OKButton {
            get {
                return this._OKButton;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                this._OKButton = value;
            }
        }
        
        internal virtual Button CancelButton {
            get {
                return this._CancelButton;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                this._CancelButton = value;
            }
        }
        
        /// <summary>
        /// FindName returns null for a name missing from the XAML, and then the Click subscriptions
        /// below throw. An element of another type makes its cast throw before that.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            global::System.Windows.Application.LoadComponent(this, new System.Uri("/CyraNia.SL.ImageEditor;component/UserControls/MessageAlert.xaml", global::System.UriKind.Relative));
            this.LayoutRoot = ((Grid)(this.FindName("LayoutRoot")));
            this.ContentStackPanel = ((StackPanel)(this.FindName("ContentStackPanel")));
            this.AlertImage = ((System.Windows.Controls.Image)(this.FindName("AlertImage")));
            this.AlertText = ((TextBlock)(this.FindName("AlertText")));
            this.OKButton = ((Button)(this.FindName("OKButton")));
            this.CancelButton = ((Button)(this.FindName("CancelButton")));
            // The loaded XAML names the handlers nowhere: they are attached here.
            this.OKButton.Click += new RoutedEventHandler(this.OKButton_Click);
            this.CancelButton.Click += new RoutedEventHandler(this.CancelButton_Click);
        }
    }
}
