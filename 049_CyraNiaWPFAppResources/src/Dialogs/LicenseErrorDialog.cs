/*
 * Shows a license error message in a window that counts down on its close button, then turns it
 * into an enabled plain OK button. The constructor builds the window only if the request object's
 * assembly matches the assembly reported as calling IsCurrentAssembly, compared on a fixed slice
 * of each full name. On load, the window sets a flag on CyraNia.Environment.LicenseInstance and
 * copies ErrorDescription into descriptionBox. It then starts a one-second DispatcherTimer whose
 * ticks run DoEventsLabel, and the countdown is driven by the counters cdown, cmdoker and itstop.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Controls;

using System.Reflection;



namespace CyraNia.WPF.AppResources.Dialogs
{
    /// <summary>
    /// Interaction logic for LicenseErrorDialog.xaml
    /// </summary>
    public partial class LicenseErrorDialog : Window
    {
        /// <summary>
        /// A null Request or a failed assembly check ends in a new Exception that appends the
        /// caught message, so InitializeComponent never runs for a rejected request.
        /// </summary>
        public LicenseErrorDialog(object Request)
        {
            try
            {
                Assembly UIComponentsAssemblyName = Assembly.GetAssembly(Request.GetType());
                if (!IsCurrentAssembly(UIComponentsAssemblyName))            
                    throw new Exception("Invalid request issued!");            
            }
            catch (Exception exc)
            {
                throw new System.Exception("Exception on call by Backstage - Invalid UIComponents version! " + exc.Message);
            }           
            
            InitializeComponent();
        }

        private bool IsCurrentAssembly(Assembly UIComponentsAssembly)
        {
            try
            {
                string _Backstage = UIComponentsAssembly.FullName;
                string _UIComponents = Assembly.GetCallingAssembly().FullName;

                int _BackstageIndex = _UIComponents.LastIndexOf(", ");
                int _UIComponentsIndex = _Backstage.LastIndexOf(", ");
                
                // Compares the 31 characters that begin at the last ", " of each full name. If a
                // name has no ", " or is too short, Substring throws and the catch returns false.
                string _subBackstage = _UIComponents.Substring(_BackstageIndex, 31);
                string _subUIComponents = _Backstage.Substring(_UIComponentsIndex, 31);

                return _subBackstage.Equals(_subUIComponents);  
            }
            catch
            {
                return false;
            }
        }
        
        public static readonly DependencyProperty ErrorDescriptionProperty = 
            DependencyProperty.Register("ErrorDescription", typeof(string), typeof(CyraNia.WPF.AppResources.Dialogs.LicenseErrorDialog), new UIPropertyMetadata(string.Empty));
        
        public string ErrorDescription
        {
            get { return GetValue(ErrorDescriptionProperty).ToString(); }
            set { SetValue(ErrorDescriptionProperty, value); }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CyraNia.Environment.LicenseInstance.ExDialogVisibility = true;
            // ErrorDescription is read only here, so setting it after loading leaves
            // descriptionBox unchanged.
            descriptionBox.Text = ErrorDescription;
            StartDoEvents();                       
        }        

        private void _timer_Tick(object sender, EventArgs e)
        {
            CyraNia.WPF.Utilities.ControlExtensions.UIThreadBeginInvoke(this, new Action(DoEventsLabel));
        }

        void StartDoEvents()
        {
            // With cdown at 9 this shows OK (10), one above the label of the first tick.
            closeButton.Content = "OK (" + (cdown + 1).ToString() + ")";

            _timer = new DispatcherTimer();
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.IsEnabled = true;

            _timer.Start();
        }    

        private void cmdClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private int cdown = 9;
        private int itstop = 9;
        private DispatcherTimer _timer;

        void DoEventsLabel()
        {
            closeButton.Content = "OK (" + cdown.ToString() + ")";

            // With cdown and itstop at 9, tick 1 shows OK (9) and each later tick shows one less.
            // On tick 10 cmdoker reaches 9, so OK (0) is replaced at once by OK, the button is
            // enabled and the timer stops.
            if (cmdoker == itstop)
            {
                closeButton.Content = "OK";
                closeButton.IsEnabled = true;
                _timer.Stop();
                _timer.IsEnabled = false;
            }

            cdown--;
            cmdoker++;
        }

        private int cmdoker = 0;
    }
}
