/*
 * Implements a licence registration window that shows the machine's key code and a licensed or
 * unlicensed mark for each of six products. Users can activate online or import a zipped
 * registration file. On load it makes sure a Registration object exists, fills the controls from
 * it on the UI thread, and starts a one-second countdown timer. Midway through the countdown the
 * timer triggers activation, and at its end it closes the dialog. The activation result comes back
 * through the ActivationCompleted event and is handed to an ActivationContext for display. An
 * imported file is checked, copied into the CyraNia system folders and then reloaded into the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using CyraNia.WPF.Utilities;
using System.Security.Cryptography;
using CyraNia;
using CyraNia.Environment;
using CyraNia.Utilities.Compression.Zip;
using System.IO;
using CyraNia.Utilities;
using Helper = CyraNia.WPF.Utilities.Helper;

namespace CyraNia.WPF.AppResources.Dialogs
{
    public partial class RegistrationDialog : Window
    {
        /// <summary>
        /// Backing store for RegistrationCode; it defaults to an empty string, so the getter's
        /// ToString has a value until one is assigned.
        /// </summary>
        public static readonly DependencyProperty RegistrationCodeProperty = DependencyProperty.Register("RegistrationCode", typeof(string), typeof(RegistrationDialog), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// Backing store for Registration; it starts null, and the Loaded handler creates an
        /// instance if the caller did not set one.
        /// </summary>
        public static readonly DependencyProperty RegistrationProperty = DependencyProperty.Register("Registration", typeof(ApplicationSecurity), typeof(RegistrationDialog), new UIPropertyMetadata((PropertyChangedCallback)null));
        private DispatcherTimer m_oTimer;
        /// <summary>
        /// Day count shown on the button; it is decremented once per tick, so the first tick shows
        /// 29 and the text set before the timer starts shows 30.
        /// </summary>
        private int m_iCount = 29;
        /// <summary>
        /// Tick index at which the trial text is shown and the dialog closes.
        /// </summary>
        private int m_iStop = 29;
        /// <summary>
        /// Tick index at which activation starts on its own; with one-second ticks this is the
        /// fifteenth tick, when the button reads 15 days.
        /// </summary>
        private int m_iActivationStart = 14;
        /// <summary>
        /// Number of ticks handled so far, compared against m_iStop and m_iActivationStart before
        /// it is incremented.
        /// </summary>
        private int m_iTicks = 0;
        private bool m_bActivating;
        private bool m_bClosing;

        /// <summary>
        /// constructor
        /// </summary>
        public RegistrationDialog(object Request)
        {
            // Any failure, including the version mismatch below, is rewrapped into one exception
            // that carries the inner message, and then construction stops.
            try
            {
                Assembly oAssembly;
                oAssembly = Assembly.GetAssembly(Request.GetType());
                if (!AreAssembliesEqual(oAssembly))
                    throw new Exception("Security Violation.  The registration dialog is unable to verify the calling component.");
            }
            catch (Exception exp)
            {
                throw new Exception("The registration dialog interface could not be initialized by this component : " + exp.Message);
            }
            // The window content is built only after the check above has passed.
            InitializeComponent();
        }

        /// <summary>
        /// Compares 31 characters starting at the last ", Version=" in the full name of Request's
        /// assembly and in the full name of the calling assembly. A missing marker or a name too
        /// short makes Substring throw, and the catch then reports false.
        /// </summary>
        private bool AreAssembliesEqual(Assembly oAssembly)
        {
            try
            {
                string sValue1;
                sValue1 = oAssembly.FullName;
                string sValue;
                sValue = Assembly.GetCallingAssembly().FullName;
                int iIndex1 = sValue.LastIndexOf(", Version=");
                int iIndex2 = sValue1.LastIndexOf(", Version=");
                string sSub = sValue.Substring(iIndex1, 31);
                string sSub1 = sValue1.Substring(iIndex2, 31);
                return sSub.Equals(sSub1);
            }
            catch
            {
                return false;
            }
        }

        public string RegistrationCode
        {
            // Calls ToString on the stored value, so a null assigned through SetValue would throw
            // here.
            get { return this.GetValue(RegistrationCodeProperty).ToString(); }
            set { this.SetValue(RegistrationCodeProperty, value); }
        }

        public ApplicationSecurity Registration
        {
            get { return (ApplicationSecurity)this.GetValue(RegistrationProperty); }
            set { this.SetValue(RegistrationProperty, value); }
        }

        void RegistrationDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the shared flag before any loading so other code can see the dialog is showing.
            LicenseInstance.RegDialogVisibility = true;
            // Guarantees a Registration object, so the LoadRegSettings path is taken and
            // RegisterLicense has an object to use.
            if (Registration == null)
                Registration = new ApplicationSecurity(this, null);
            LoadDialog();
            StartTimer();
        }

        private void RegistrationDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_bClosing = true;
        }

        /// <summary>
        /// Handles ActivationCompleted by packing the outcome and error text into an
        /// ActivationContext and showing it on the UI thread.
        /// </summary>
        private void OnCompleted(object sender, bool bSuccess, string sXmlError)
        {
            ActivationContext oContext = new ActivationContext();
            oContext.IsSuccessful = bSuccess;
            oContext.Owner = this;
            oContext.Message = sXmlError;
            ApplicationSecurity oLicense = sender as ApplicationSecurity;
            // Unsubscribes right away because RegisterLicense subscribes on every call; this makes
            // each subscription fire only once.
            if (oLicense != null)
                oLicense.ActivationCompleted -= OnCompleted;
            this.UIThreadBeginInvoke(new Action(oContext.ShowResult));
        }

        void OnBrowseFile_Registration(object sender, MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog oBrowse = new Microsoft.Win32.OpenFileDialog();
            oBrowse.Filter = "IC2005 Registration (*.reg)|*.reg";
            oBrowse.Title = "Browse IC2005 Registration";
            if (oBrowse.ShowDialog(this) == true)
            {
                try
                {
                    // The registration file is a zip archive whose first entry must carry the
                    // expected comment, be newer than 30 days and hold the key data.
                    ZipStorer oZipStorer = ZipStorer.Open(oBrowse.FileName, FileAccess.Read);
                    List<ZipStorer.ZipFileEntry> oZipFiles = oZipStorer.ReadCentralDir();
                    if (oZipFiles.Count > 0)
                    {
                        if (oZipFiles[0].Comment != "IC2005_Registration")
                        {
                            System.Windows.MessageBox.Show(this, "This file is not a valid Registration file for IC2005.", "IC2005 Registration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            return;
                        }
                        ZipStorer.ZipFileEntry m_oFile = oZipFiles[0];
                        // For example, an entry modified 31 days ago fails this check, and one
                        // modified 29 days ago passes.
                        if (m_oFile.ModifyTime.Add(new TimeSpan(30, 0, 0, 0)) < DateTime.Now)
                        {
                            System.Windows.MessageBox.Show(this, "This file has expired.  Please contact support to obtain a new file.", "IC2005 Registration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                            return;
                        }
                        MemoryStream oMemoryStream = new MemoryStream();
                        oZipStorer.ExtractFile(oZipFiles[0], oMemoryStream); //our one file inside the path
                        oZipStorer.Close();

                        byte[] baData = oMemoryStream.ToArray();
                        // Decodes the bytes with the system default code page before they are
                        // parsed; the raw bytes, not this string, are written to disk below.
                        string sKeyFile = System.Text.Encoding.Default.GetString(baData);
                        ClientSecurity oInfo = new ClientSecurity(this);
                        oInfo.GetInformation(sKeyFile);
                        // The file must belong to this machine, so its key code has to match the
                        // code shown in the text box.
                        if (oInfo.CPUKeyCode != CodeTextBox.Text)
                        {
                            System.Windows.MessageBox.Show(this, "This file is not a valid Registration file for IC2005.", "IC2005 Registration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            return;
                        }
                        // Writes to both the native and the x86 system directories, skipping any
                        // that do not exist.
                        List<string> oPaths = new List<string> { (System.Environment.SystemDirectory + "\\CyraNia\\"), Helper.GetX86SystemDirectory() + "\\CyraNia\\" };
                        foreach (string sPath in oPaths)
                        {
                            if (System.IO.Directory.Exists(sPath))
                            {
                                // Clears the ReadOnly and Hidden attributes first, because
                                // WriteAllBytes cannot overwrite a read-only file.
                                if (System.IO.File.Exists(sPath + "ICReg2005.lst"))
                                    System.IO.File.SetAttributes(sPath + "ICReg2005.lst", System.IO.FileAttributes.Normal);
                                System.IO.File.WriteAllBytes(sPath + "ICReg2005.lst", baData);
                                if (System.IO.File.Exists(sPath + "ICReg2005.lst"))
                                    System.IO.File.SetAttributes(sPath + "ICReg2005.lst", System.IO.FileAttributes.ReadOnly | System.IO.FileAttributes.Hidden);
                                // Removes the companion .val and .std files; delete failures are
                                // ignored so they do not stop the import.
                                if (System.IO.File.Exists(sPath + "ICReg2005.val"))
                                {
                                    try
                                    {
                                        System.IO.File.Delete(sPath + "ICReg2005.val");
                                    }
                                    catch { }
                                }
                                if (System.IO.File.Exists(sPath + "ICReg2005.std"))
                                {
                                    try
                                    {
                                        System.IO.File.Delete(sPath + "ICReg2005.std");
                                    }
                                    catch { }
                                }
                            }
                        }
                        // Reloads the licence from the new file and redraws the product marks; the
                        // Activate button is then hidden.
                        if (Registration != null)
                            Registration.RefreshLicense();
                        LoadDialog();
                        ActivateButton.Visibility = Visibility.Hidden;
                    }
                    else
                        System.Windows.MessageBox.Show(this, "Registration file contains no valid entries.", "IC2005 Registration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                catch
                {
                    // Any exception from opening, extracting, parsing or writing ends up in this
                    // one generic message.
                    System.Windows.MessageBox.Show(this, "Error parsing the registration file.", "IC2005 Registration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
        }

        private void OnTicks(object sender, EventArgs e)
        {
            // Queues the real tick work onto the UI thread through the helper.
            this.UIThreadBeginInvoke(new Action(DoTicks));
        }

        private void StartTimer()
        {
            // Shows m_iCount + 1 because DoTicks shows the current count before decrementing it.
            OkButton.Content = "Trial Version -- Expires in " + (m_iCount + 1) + " day(s)";
            m_oTimer = new DispatcherTimer();
            m_oTimer.Tick += OnTicks;
            m_oTimer.Interval = new TimeSpan(0, 0, 1);
            m_oTimer.IsEnabled = true;
            m_oTimer.Start();
        }

        private void DoTicks()
        {
            // The Closing handler sets this flag, so the next tick stops the timer instead of
            // touching a closing window.
            if (m_bClosing)
            {
                m_oTimer.Stop();
                return;
            }
            OkButton.Content = "Trial Version -- Expires in " + m_iCount + " day(s)";
            if (m_iTicks == m_iStop)
            {
                OkButton.Content = "TRIAL_END_TEXT";
                OkButton.IsEnabled = true;
                m_oTimer.Stop();
                m_oTimer.IsEnabled = false;
                // Setting DialogResult closes a window shown with ShowDialog; the count is still
                // decremented afterwards.
                DialogResult = true;
            }
            // Automatic activation runs once, because m_iTicks only grows.
            if (m_iTicks == m_iActivationStart)
            {
                m_bActivating = true;
                RegisterLicense();
            }
            m_iCount--;
            m_iTicks++;
        }

        /// <summary>
        /// Both paths run on the UI thread through UIThreadBeginInvoke and do not run in the
        /// caller's stack.
        /// </summary>
        private void LoadDialog()
        {
            if (Registration != null)
                this.UIThreadBeginInvoke(new Action(LoadRegSettings));
            else
                this.UIThreadBeginInvoke(new Action(SetDefaults));
        }

        private void LoadRegSettings()
        {
            // Becomes true if any product is missing from Registration.Products; it then enables
            // manual activation and the file link.
            bool bUnlicensed = false;
            CodeTextBox.Text = Registration.CPUKeyCode.ToString();
            Image[] oImages = { Product1Image, Product2Image, Product3Image, Product4Image, Product5Image, Product6Image };
            string[] oProducts = { "PRODUCT_1", "PRODUCT_2", "PRODUCT_3", "PRODUCT_4", "PRODUCT_5", "PRODUCT_6" };
            for (int i = 0; i < oImages.Length; i++)
            {
                // Images and product names are matched by index, so the two arrays must stay the
                // same length and order.
                if (Array.IndexOf(Registration.Products, (object)oProducts[i]) != -1)
                {
                    oImages[i].Source = (ImageSource)Helper.GetResourceImage("IMAGE_RESOURCES", "IMAGE_LICENSED");
                }
                else
                {
                    oImages[i].Source = (ImageSource)Helper.GetResourceImage("IMAGE_RESOURCES", "IMAGE_UNLICENSED");
                    bUnlicensed = true;
                }
            }
            RegistrationCode = Registration.CPUKeyCode.ToString();
            ActivateButton.IsEnabled = bUnlicensed;
            LicenseFileLink.Visibility = bUnlicensed ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Used when there is no Registration; it marks every product unlicensed and offers both
        /// activation and file import.
        /// </summary>
        private void SetDefaults()
        {
            Image[] oImages = { Product1Image, Product2Image, Product3Image, Product4Image, Product5Image, Product6Image };
            foreach (Image oImage in oImages)
                oImage.Source = (ImageSource)Helper.GetResourceImage("IMAGE_RESOURCES", "IMAGE_UNLICENSED");
            RegistrationCode = "DEFAULT_REGISTRATION_CODE";
            ActivateButton.IsEnabled = true;
            LicenseFileLink.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Subscribes before starting activation so completion cannot be missed, then disables the
        /// button while activation is in progress.
        /// </summary>
        private void RegisterLicense()
        {
            Registration.ActivationCompleted += OnCompleted;
            Registration.ActivateLicense();
            ActivateButton.IsEnabled = false;
            return;
        }

        /// <summary>
        /// Cancel also sets DialogResult to true, so callers cannot tell it apart from the timer's
        /// close by the result alone.
        /// </summary>
        private void OnCancel_Registration(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void OnRegister_Registration(object sender, RoutedEventArgs e)
        {
            RegisterLicense();
        }

        private sealed partial class ActivationContext
        {
            /// <summary>
            /// Carries the activation outcome, the owning dialog and the error text to ShowResult.
            /// </summary>
            public bool IsSuccessful;
            public RegistrationDialog Owner;
            public string Message;
        }
    }
}
