/*
 * Shows a modal registration dialog that first checks that the request object comes from an
 * assembly whose public key token part matches this dialog's own, then, once loaded, sets six
 * product images from the license state and runs a one-second countdown. Ticks are counted in
 * secondsWaited, and the closing handler cancels every close until that count reaches
 * secondsToBeWaitedAfterRegistration. The tick that reaches it stops the timer and sets
 * DialogResult, which closes the dialog. IsMethodCall has to be set before the window loads,
 * because startCountDown reads the wait values at load time.
 */
using System;
using System.Linq;
using CyraNia.WPF.Utilities;
using CyraNia.Environment;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Media.Animation;

 
namespace CyraNia.WPF.AppResources.Dialogs {
    /// <summary>
    /// Interaction logic for RunTimeRegistrationDialog.xaml
    /// </summary>
    public partial class RunTimeRegistrationDialog : Window {
        /// <summary>
        /// Created and started in startCountDown; each tick queues countDown.
        /// </summary>
        private DispatcherTimer dispatcherTimerforRegistration;
        /// <summary>
        /// The number shown in the button label; countDown decrements it once per tick.
        /// </summary>
        private int secondsTobeWaitedForValidation = 9;
        /// <summary>
        /// The tick count at which countDown ends the wait and closes the dialog, and below which
        /// grid_closing refuses to close.
        /// </summary>
        private int secondsToBeWaitedAfterRegistration = 9;
        /// <summary>
        /// Ticks elapsed so far; it starts at 0 and countDown increments it after each check.
        /// </summary>
        private int secondsWaited = 0;

        public RunTimeRegistrationDialog(object Request) {
            try{
                // The assembly that defines the runtime type of Request is the one compared; a
                // null Request throws here and is reported as an initialization failure.
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(Request.GetType());
                if (!test(assembly)){
                    throw new System.Exception("Unauthorized access");
                } // end if

            } catch( System.Exception exp){
                // Only the original message is carried into the new exception's text.
                throw new Exception("Initialization of RunTimeRegistrationDialog failed:" + exp.Message);
            } // end try catch

            // The XAML is loaded only after the check passes, so a rejected caller never gets a
            // built window.
            InitializeComponent();

        }

        /// <summary>
        /// True when the 31 characters from the last ", " (the PublicKeyToken part) match in both
        /// assembly full names. Any exception counts as a mismatch.
        /// </summary>
        private bool test(System.Reflection.Assembly assembly){
            try{
                string appObjectAssemblyName = assembly.FullName;
                // The calling assembly of test is the one holding its caller, this constructor, so
                // the comparison is against this dialog's own assembly.
                string entryAssemblyName = System.Reflection.Assembly
                    .GetCallingAssembly().FullName;

                int dllNamePosition1 = entryAssemblyName.LastIndexOf(", ");
                int dllNamePosition2 = appObjectAssemblyName.LastIndexOf(", ");

                // Throws when fewer than 31 characters follow it (an unsigned name); the catch
                // turns that into false.
                string dllName1 = entryAssemblyName.Substring(dllNamePosition1, 31);
                // For a name ending in ", PublicKeyToken=" followed by 16 hex digits, the 31
                // characters hold the 17-character key prefix plus the first 14 digits.
                string dllName2 = appObjectAssemblyName.Substring(dllNamePosition2, 31);

                return dllName1.Equals(dllName2);
            } catch{
                return false;
            } // end try catch
        } // end method

        /// <summary>
        /// Write-only: true shortens both waits to 4 ticks and false restores 9; it has no effect
        /// once the countdown has started.
        /// </summary>
        public bool IsMethodCall{
            set{
                if (value){
                    this.secondsTobeWaitedForValidation = 4;
                    this.secondsToBeWaitedAfterRegistration = 4;

                } else{
                    this.secondsTobeWaitedForValidation = 9;
                    this.secondsToBeWaitedAfterRegistration = 9;
                } // end if
            } // end set
        } // end property

        #region window event handlers
        /// <summary>
        /// called once this dialog gets loaded
        /// </summary>
        void grid_loaded(object sender, RoutedEventArgs e) {
            LicenseInstance.RegDialogVisibility=true;
            validateLicense();
            startCountDown();


        }

        /// <summary>
        /// called once the dialog is about to close
        /// </summary>
        void grid_closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Any close attempt, including one from DialogResultButton_Click, is cancelled until
            // the countdown finishes.
            if (secondsWaited < secondsToBeWaitedAfterRegistration) {
                e.Cancel = true;
            }// end if
        }// end method

        /// <summary>
        /// Raised every second by the count down timer
        /// </summary>
        void timerForRegistration_Tick(object sender, EventArgs e) {
            ControlExtensions.UIThreadBeginInvoke(this, () => this.countDown());// end method invocation
        } // end method
        #endregion window event handlers

        #region helper methodsredsec
         /// <summary>
        /// Validates whether license is present or not.
        /// </summary>
        private void validateLicense() {
            // When a license is present, each product image is chosen by membership in
            // LicenseInstance.Products; otherwise all six get the same image.
            if (LicenseInstance.LicensePresent) {
                ControlExtensions.UIThreadBeginInvoke(this,()=>inDialog_DisplayRedflowerAnimation());

            } else { 
                ControlExtensions.UIThreadBeginInvoke(this, () => inDialog_DisplayGreenFlowerAnimation());
            } // end if
        } // end method

        private void startCountDown() {
            int i = secondsTobeWaitedForValidation;
            // The label shows one more than the wait, because the first tick displays the
            // unchanged value. With the default of 9, it reads 10, and the first tick reads 9.
            this.ContinueButton.Content = "Please wait " + (i + 1).ToString() + " seconds...";
            this.dispatcherTimerforRegistration = new DispatcherTimer();
            this.dispatcherTimerforRegistration.Tick += new EventHandler(timerForRegistration_Tick);
            // With a one-second interval and the default 9, the dialog closes on the tenth tick,
            // about ten seconds after load.
            this.dispatcherTimerforRegistration.Interval = new TimeSpan(0, 0, 1); // one second
            this.dispatcherTimerforRegistration.IsEnabled = true;
            this.dispatcherTimerforRegistration.Start();
        } // end method

        #endregion

        private void DialogResultButton_Click(object sender, RoutedEventArgs e) {
            // Setting DialogResult closes a window shown with ShowDialog, but grid_closing cancels
            // that close before the countdown ends.
            this.DialogResult = true;
        }

        #region Co-owner ImageJ ToolBox Control animations
        private void inDialog_DisplayRedflowerAnimation() {
            // Each of the six products follows the same rule: the image at redflowerlocalUriString
            // if its constant is in Products, otherwise the one at G_rist_UriString.
            if (LicenseInstance.Products.Contains(AppConstants.SelladorPSvc)) {
                Product1Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.redflowerlocalUriString);
            } else {
                Product1Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            } // end if

            if (LicenseInstance.Products.Contains(AppConstants.SelladorIPSBCT)) {
                Product2Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.redflowerlocalUriString);
            } else {
                Product2Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            } // end if

            if (LicenseInstance.Products.Contains(AppConstants.IjToolbox)) {
                Product3Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.redflowerlocalUriString);
            } else {
                Product3Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            } // end if


            if (LicenseInstance.Products.Contains(AppConstants.BCCoOwnerName)) {
                Product4Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.redflowerlocalUriString);
            } else {
                Product4Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            } // end if
            if (LicenseInstance.Products.Contains(AppConstants.oec_CoOwner)) {
                Product5Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.redflowerlocalUriString);
            } else {
                Product5Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            } // end if

            if (LicenseInstance.Products.Contains(AppConstants.IML_CoOwner)) {
                Product6Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.redflowerlocalUriString);
            } else {
                Product6Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            } // end if
        } // end method

        private void inDialog_DisplayGreenFlowerAnimation() {
            Product1Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            Product2Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            Product3Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            Product4Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            Product5Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
            Product6Image.Source = Helper.GetResourceImage(AppConstants.AppResourceBaseUriString, AppConstants.G_rist_UriString);
        } // end method
        
        private void countDown(){
            this.ContinueButton.Content = "Please wait " + secondsTobeWaitedForValidation.ToString() + " seconds...";
            // The comparison runs before secondsWaited is incremented. With a wait of 9, it
            // matches on the tenth tick, when the label was just set to 0 and is then replaced.
            if (secondsWaited == secondsToBeWaitedAfterRegistration){
                //Waiting time is over so enable the canel buttons
                //stop waiting and close
                this.ContinueButton.Content = "Click here to close";
                ContinueButton.IsEnabled = true;
                this.dispatcherTimerforRegistration.Stop();
                this.dispatcherTimerforRegistration.IsEnabled = false;
                // By now secondsWaited equals the limit, so the close that this triggers is not
                // cancelled by grid_closing.
                DialogResult = true;
            }
            // These still run on the final tick, leaving the counters one step past the end.
            secondsTobeWaitedForValidation--;
            secondsWaited++;
        } // end method


        #endregion Co-owner ImageJ ToolBox Control animations
   
    } // end class
} // end namespace
