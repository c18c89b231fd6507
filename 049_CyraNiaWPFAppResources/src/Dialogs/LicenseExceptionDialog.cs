/*
 * Shows a license exception window with an optional title and description and a countdown on its
 * close button, then closes the window itself when the countdown ends. The constructor throws
 * unless the request object's assembly matches the assembly reported as calling IsCurrentAssembly,
 * compared on a 31-character slice of each full name. On load, the window sets a flag on
 * CyraNia.Environment.LicenseInstance, fills the text blocks and starts a one-second
 * DispatcherTimer. Window_Closing reads the same cmdoker counter that the timer ticks advance,
 * which keeps the window open until the count is reached.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;

using System.Reflection;

namespace CyraNia.WPF.AppResources.Dialogs
{
    /// <summary>
    /// Interaction logic for LicenseExceptionDialog.xaml
    /// </summary>
    public partial class LicenseExceptionDialog : Window
    {
        public LicenseExceptionDialog(object Request)
        {
            try
            {
                // A null Request or a mismatched assembly becomes a new Exception with the caught
                // message appended, and InitializeComponent is skipped.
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
                
                // If either full name lacks ", ", LastIndexOf gives -1 and Substring throws, so
                // the catch returns false. A name too short for 31 characters fails the same way.
                string _subBackstage = _UIComponents.Substring(_BackstageIndex, 31);
                string _subUIComponents = _Backstage.Substring(_UIComponentsIndex, 31);

                return _subBackstage.Equals(_subUIComponents);  
            }
            catch
            {
                return false;
            }
        }
 
        public string ErrorTitle
        {
            get { return _title; }
            set { _title = value; }
        }

        public string ErrorDescription
        {
            get { return _description; }
            set { _description = value; }            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CyraNia.Environment.LicenseInstance.ExDialogVisibility = true;
          
            // Null or empty values leave the markup's text in place. Both properties are read only
            // at load time.
            if (!string.IsNullOrEmpty(ErrorTitle))            
                titleText.Text = ErrorTitle;
            if (!string.IsNullOrEmpty(ErrorDescription))            
                descriptionText.Text = ErrorDescription;

            StartDoEvents();            
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // cmdoker stays below itstop until the tenth tick, so any close attempt during the
            // countdown is cancelled, including the one made by cmdClick setting DialogResult.
            if (cmdoker < itstop)
                e.Cancel = true; 
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            CyraNia.WPF.Utilities.ControlExtensions.UIThreadBeginInvoke(this, new Action(DoEventsLabel));
        }

        void StartDoEvents()
        {          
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

            // On tick 10 cmdoker is 9, so the button is enabled and DialogResult is set before
            // cmdoker is incremented. Window_Closing then finds 9 < 9 false and lets the window
            // close.
            if (cmdoker == itstop)
            {
                closeButton.Content = "OK";
                closeButton.IsEnabled = true;
                _timer.Stop();
                _timer.IsEnabled = false;
                this.DialogResult = true;
            }

            cdown--;
            cmdoker++;
        }

        private int cmdoker = 0;

        private string _title;
        private string _description;
    }
}
