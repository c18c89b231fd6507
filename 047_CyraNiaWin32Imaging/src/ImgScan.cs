using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CyraNia.Imaging;
using CyraNia.Environment;
using CyraNia.Resources.Constants;
using CyraNia.Environment.Dialogs.Win32;

namespace CyraNia.Win32.Imaging
{
    /// <summary>
    /// Provides methods to acquire, save, edit and display single or multi paged images.
    /// </summary>
    [LicenseProvider(typeof(ImgScan.LicenseProvider))]
    public class ImgScan : Component
    {
        #region ImgScan constructor

        /// <summary>
        /// Variable to store the unique identifier of this component instance.
        /// </summary>
        private string componentInstanceId;

        /// <summary>
        /// Variable to store the component container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructs a new <see cref="ImgScan"/> component and validates its license.
        /// </summary>
        public ImgScan()
        {
            InitializeComponent();
            componentInstanceId = Guid.NewGuid().ToString();
            objLicense = System.ComponentModel.LicenseManager.Validate(typeof(ImgScan), this);
            // Must run after LicenseManager.Validate, because building a standalone ICImageManager
            // reads objLicense.LicenseKey. With false nothing is torn down, so this call only
            // creates the component's own manager and scan objects.
            Get_HasParentImgEdit(false);
            if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains(Imaging_Constants.CommProductID))
            {
                // Without a license for this product, Registration shows the machine key code so
                // that a key can be requested; otherwise it shows fixed text.
                Set_DeviceKey(LicenseInstance.CPUKeyCode);
                return;
            }
            Set_DeviceKey(LicensedDeviceKeyText);
        }

        /// <summary>
        /// Creates the components container.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region ImgScan ivars
        /// <summary>
        /// Reference to the container ImgEdit component.
        /// </summary>
        [Category("ImgScan"), Description("Gets or sets the ImgEdit container component.")]
        public CyraNia.Win32.Imaging.ImgEdit ImgEditComponent
        {
            get { return imgEditComponent; }
            set
            {
                imgEditComponent = value;
                if (imgEditComponent != null)
                {
                    // Assigning an ImgEdit discards the current manager and scan objects and
                    // rebuilds them on the editor's ImageManager, so scanned pages go straight
                    // into the editor. Assigning null keeps whatever objects already exist.
                    Get_HasParentImgEdit(true);
                }
            }
        }
        private ImgEdit imgEditComponent;

        /// <summary>
        /// Reference to the the main ImgCommon imaging component.
        /// </summary>
        private ICImageManager commIcImage;

        /// <summary>
        /// Reference to the ImgCommon imaging scan component.
        /// </summary>
        private ICImageScan commIcImgScan;

        /// <summary>
        /// Determines whether the scanner driver settings window is displayed or not.
        /// </summary>
        [DefaultValue(true),
        Category("ImgScan"),
        Description("Gets or sets the display of the the scanner driver settings window.")]
        public bool ShowScannerUI
        {
            get { return showSourceUIEvent; }
            set { showSourceUIEvent = value; }
        }
        private bool showSourceUIEvent = true;

        /// <summary>
        /// Variable to store the position of the scanned pages.
        /// </summary>
        private int imgScanInsertPosition = -1;
		
		/// <summary>
        /// Gets or sets the active scanner source name.
        /// </summary>
        [Category("ImgScan"), Description("Gets or sets the active scanner source name.")]
        [DefaultValue("")]
        public string ActiveSourceName
		{
            get
            {
                if (commIcImgScan != null)
                {
                    return commIcImgScan.ActiveSourceName;
                }
                // With no scan object the getter returns an empty string, and the setter does
                // nothing.
                return string.Empty;
            }
            set 
            {
                if (commIcImgScan != null) commIcImgScan.SelectSource(value);
            }
        }

        /// <summary>
        /// Gets all avaliable scanner sources.
        /// </summary>
        [Category("ImgScan"), Description("Gets all avaliable scanner sources.")]
        public ArrayList GetAllSources
        {
            get
            {
                return getSources();
            }
        }

        /// <summary>
        /// Gets or sets the scanned multi page image acquire mode.
        /// </summary>
        [Category("ImgScan"), Description("Gets or sets the scanned multi page image acquire mode.")]
        public ICImageAcquireMode ImageAcquireMode
        {
            get { return imgAcquireMode; }
            set
            {
                imgAcquireMode = value;
            }
        }
        private ICImageAcquireMode imgAcquireMode = ICImageAcquireMode.Auto;

        /// <summary>
        /// Gets the current position of the pages.
        /// </summary>
        [Category("ImgScan"), Description("Gets or sets the position of the scanned image pages.")]
        public int InsertAtPosition
        {
            get { return imgScanInsertPosition; }
            set
            {
                // Any negative value is stored as -1, so -5 and -1 mean the same thing.
                if (value >= 0)
                {
                    imgScanInsertPosition = value;
                }
                else
                {
                    imgScanInsertPosition = -1;
                }
            }
        }

        /// <summary>
        /// Variable to store the acquire transfer mode.
        /// </summary>
        private ICImageTransferMode imgScanTransferMode = ICImageTransferMode.Native;

        /// <summary>
        /// Gets or sets the acquire image transfer mode.
        /// </summary>
        [Category("ImgScan"), Description("Gets or sets the acquire image transfer mode.")]
        public ICImageTransferMode DeviceTransferMode
        {
            get { return imgScanTransferMode; }
            set
            {
                imgScanTransferMode = value;
            }
        }
		
        /// <summary>
        /// Variable to store the scan acquire mode.
        /// </summary>
        private ICImageAcquireMode imgScanAcquireMode = ICImageAcquireMode.Auto;

        /// <summary>
        /// Variable to store the save multi-page filename.
        /// </summary>
		private string saveImageFilePath = string.Empty;
		
        /// <summary>
        /// Gets or sets the output multi page file path.
        /// </summary>
        [Category("ImgScan Output"),
           Description("Gets or sets the output multi page file path.")]
        public string ImageFilePath
        {
            get { return saveImageFilePath; }
            set
            {
                saveImageFilePath = value;
            }
        }
		
        /// <summary>
        /// Variable to store the save scaned image directory.
        /// </summary>
		private string saveImageFileDirectory = string.Empty;
			
        /// <summary>
        /// Gets or sets the output single page files directory.
        /// </summary>
        [Category("ImgScan Output"),
           Description("Gets or sets the output single page files directory.")]
        public string ImageFileDirectory
        {
            get { return saveImageFileDirectory; }
            set
            {
                saveImageFileDirectory = value;
            }
        }

        /// <summary>
        /// Variable to store the output image format.
        /// </summary>
        private ICImageOutputFormat saveOutImageFormat = ICImageOutputFormat.DEFAULT;

        /// <summary>
        /// Gets or sets the output image format.
        /// </summary>
        [Category("ImgScan Output"), Description("Gets or sets the output image format.")]
        public ICImageOutputFormat SaveImageFormat
        {
            get { return saveOutImageFormat; }
            set { saveOutImageFormat = value; }
        }

        /// <summary>
        /// Variable to store the output image compression.
        /// </summary>
        private ICPritaRiaression saveOutPritaRiaression = ICPritaRiaression.DEFAULT;

        /// <summary>
        /// Gets or sets the output image compression.
        /// </summary>
        [Category("ImgScan Output"), Description("Gets or sets the output image compression.")]
        public ICPritaRiaression SavePritaRiaression
        {
            get { return saveOutPritaRiaression; }
            set { saveOutPritaRiaression = value; }
        }

        /// <summary>
        /// Variable to store the output jpg image quality value.
        /// </summary>
        private long saveOutJPGQuality = 100;

        /// <summary>
        /// Gets or sets the output jpg image save quality.
        /// </summary>
        [DefaultValue(100), Category("ImgScan Output"),
           Description("Gets or sets the output jpg image save quality.")]
        public long SaveJPGQuality
        {
            get { return saveOutJPGQuality; }
            set { saveOutJPGQuality = value; }
        }
		
        /// <summary>
        /// Variable to store the save prefix name for the images.
        /// </summary>
		private string saveImagePrefix = "ICS";
		
        /// <summary>
        /// Gets or sets the output image file name prefix.
        /// </summary>
        [Category("ImgScan Output"), Description("Gets or sets the output image file name prefix.")]
        public string SaveFileNamePrefix
        {
            get { return saveImagePrefix; }
            set
            {
                // The trimmed prefix may be 1 to 3 characters: " AB " is stored as "AB". Null or
                // empty is stored as given. Longer values are rejected and the previous prefix is
                // kept.
                if (!string.IsNullOrEmpty(value) && value.Trim().Length <= 3)
                {
                    saveImagePrefix = value.Trim();
                }
                else if (string.IsNullOrEmpty(value))
                {
                    saveImagePrefix = value;
                }
                else
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred.Invoke(this, LicenseSetInfo.ImageControlName, LicenseSetInfo.SourceClickName, LicenseSetInfo.PrefixException);
                        Set_LastErrMsg(LicenseSetInfo.PrefixException);
                    }
                }
            }
        }
        #endregion

        #region AppSecurity

        /// <summary>
        /// Variable to store the last error message occurred.
        /// </summary>
		private string lastErrorMessage;
		
        /// <summary>
        /// Gets the last error message.
        /// </summary>
        [DefaultValue(null), Category("ImgScan"),
         Description("Gets the last error message.")]
        public string LastError
        {
            get { return lastErrorMessage; }
        }

        private void Set_LastErrMsg(string value)
        {
            lastErrorMessage = value;
        }

        /// <summary>
        /// Variable to store the active license key.
        /// </summary>
		private System.ComponentModel.License objLicense;

        /// <summary>
        /// Text shown as the machine key code when the product is licensed.
        /// </summary>
        private const string LicensedDeviceKeyText = "LICENSED_DEVICE_KEY_TEXT";
		
        /// <summary>
        /// Variable to store the device MACHINE key code.
        /// </summary>
		private string deviceMachineCode;
		
        /// <summary>
        /// Gets the developer machine key code.
        /// </summary>
        [Editor(typeof(RegKeyStringEditor), typeof(System.Drawing.Design.UITypeEditor)),
         ReadOnly(true), Category("ImgScan"),
         Description("Gets the developer machine key code.")]
        public string Registration
        {
            get { return deviceMachineCode; }
        }

        private void Set_DeviceKey(string value)
        {
            deviceMachineCode = value;
        }
        #endregion

        #region Event handlers

        #region Delegates

        /// <summary>
        /// Occurs every time for every scan image page start.
        /// </summary>
        [Category("ImgScan"),
         Description("Occurs every time for every scan image page start.")]
        public event ScanPageStartedHandler ScanPageStarted;

        /// <summary>
        /// Occurs every time for every loaded scanned image page.
        /// </summary>
        [Category("ImgScan"),
         Description("Occurs every time for every loaded scanned image page.")]
        public event ScanPageReadyHandler ScanPageReady;

        /// <summary>
        ///  Occurs every time for every finished scanned image.
        /// </summary>
        [Category("ImgScan"),
         Description("Occurs every time for every finished scanned image.")]
        public event ScanPageFinishedHandler ScanPageFinished;

        /// <summary>
        /// Occurs when the scan operation has terminated.
        /// </summary>
        [Category("ImgScan"),
         Description("Occurs when the scan operation has terminated.")]
        public event ScanProcessFinishedHandler ScanProcessFinished;

        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        [Category("ImgScan"),
         Description("Occurs every time one error is raised.")]
        public event ErrorOccurredEventHandler ErrorOccurred;
		
        #endregion

        #region CyraNia events

        /// <summary>
        /// Sets and calls the image common manager and scan events.
        /// </summary>
        /// <param name="HasImgEditComp">Specifiec if the imgEdit control is present.</param>
        private void Get_HasParentImgEdit(bool HasImgEditComp)
        {
            //Cleaning the existing event to avoid reraising more then once.
            if (HasImgEditComp)
            {
                if (commIcImage != null)
                {
                    // Handlers are removed before Dispose so that a rebuilt manager never carries
                    // a second copy of them and no event fires twice.
                    commIcImage.AppendedPageFinished -= imgIcImage_AppendedPageFinished;
                    commIcImage.InsertedPageFinished -= imgIcImage_InsertedPageFinished;
                    commIcImage.SaveFinished -= imgIcImage_SaveFinished;
                    commIcImage.Dispose();
                    commIcImage = null;
                }

                if (commIcImgScan != null)
                {
                    // The scan object is released too, so the check below sees null and builds a
                    // new one on the new manager.
                    commIcImgScan.ScanStarted -= imgIcImgScan_ScanStarted;
                    commIcImgScan.ScannedImage -= imgIcImgScan_ScannedImage;
                    commIcImgScan.ScanFinished -= imgIcImgScan_ScanFinished;
                    commIcImgScan.Dispose();
                    commIcImgScan = null;
                }
            }

            // This is null only on first construction or after the teardown above. A repeated call
            // with false therefore leaves the existing objects as they are.
            if (commIcImgScan == null)
            {
                if (imgEditComponent == null)
                {
                    // With no editor attached, this component owns its manager; Dispose closes it
                    // only in that case.
                    commIcImage = new ICImageManager(this, objLicense.LicenseKey, Imaging_Constants.CommProductID);
                }
                else
                {
                    commIcImage = imgEditComponent.ImageManager;
                }

                // Handlers are attached to the manager before the scan object is created, because
                // ICImageScan receives the manager in its constructor.
                commIcImage.ImageLoadOptions = ICImageLoadPageOptions.Default;
                commIcImage.AppendedPageFinished += imgIcImage_AppendedPageFinished;
                commIcImage.InsertedPageFinished += imgIcImage_InsertedPageFinished;
                commIcImage.SaveFinished += imgIcImage_SaveFinished;

                commIcImgScan = new ICImageScan(commIcImage, Imaging_Constants.CommProductID);
                commIcImgScan.ClientType = ICImageScan.ClientAccessType.Win32Droplet;

                commIcImgScan.ScanStarted += imgIcImgScan_ScanStarted;
                commIcImgScan.ScannedImage += imgIcImgScan_ScannedImage;
                commIcImgScan.ScanFinished += imgIcImgScan_ScanFinished;
            }
        }

        /// <summary>
        /// Sets the Image Library properties properties.
        /// </summary>
        private void Set_UserProperties()
        {
            if (commIcImage != null)
            {
                // The path is filled in only when the manager has none. A path already set on a
                // shared editor manager is kept; format, compression, prefix and quality below are
                // always overwritten.
                if (string.IsNullOrEmpty(commIcImage.ImageFilePath))
                {
                    commIcImage.ImageFilePath = saveImageFilePath;
                }

                if (string.IsNullOrEmpty(commIcImage.ImageFileDirectory))
                {
                    commIcImage.ImageFileDirectory = saveImageFileDirectory;
                }

                commIcImage.SaveImageFormat = (CyraNia.Shared.Common.ICImageOutputFormat)saveOutImageFormat;
                commIcImage.SavePritaRiaression = (CyraNia.Shared.Common.ICPritaRiaression)saveOutPritaRiaression;
                commIcImage.SaveFileNamePrefix = saveImagePrefix;
                commIcImage.SaveImageJPGQuality = saveOutJPGQuality;
            }

            if (commIcImgScan != null)
            {
                // This must run after Set_ImageAcquireMode, because that method computes
                // imgScanAcquireMode and can overwrite imgScanInsertPosition. Acquire calls the
                // two in that order.
                commIcImgScan.DeviceTransferMode = (CyraNia.Imaging.ICImageTransferMode)imgScanTransferMode;
                commIcImgScan.ImageAcquireType = (CyraNia.Imaging.ICImageAcquireMode)imgScanAcquireMode;
                commIcImgScan.InsertAtPosition = imgScanInsertPosition;
            }
        }

        /// <summary>
        /// Sets the scanner image acquire mode.
        /// </summary>
        private void Set_ImageAcquireMode()
        {
            if (commIcImgScan != null)
            {
                // With no editor there is no page context, so the configured mode is passed
                // through unchanged, including Auto.
                if (imgEditComponent == null)
                {
                    imgScanAcquireMode = imgAcquireMode;
                    return;
                }

                // Auto picks a mode from the editor's loaded image. Examples: 1 page saved as JPEG
                // gives Single, 1 page saved as TIFF gives Append, 5 pages with page 4 selected
                // give Append, 5 pages with page 2 selected give Insert at position 2.
                if (imgAcquireMode == ICImageAcquireMode.Auto)
                {
                    // When no image is loaded, Auto always falls back to Single.
                    if (commIcImage.ICImage != null)
                    {
                        if (commIcImage.ICImage.ImagePagesCount == 1 && saveOutImageFormat != ICImageOutputFormat.TIFF)
                        {
                            imgScanAcquireMode = ICImageAcquireMode.Single;
                            return;
                        }
                        if (commIcImage.ICImage.ImagePagesCount == 1 && saveOutImageFormat == ICImageOutputFormat.TIFF)
                        {
                            imgScanAcquireMode = ICImageAcquireMode.Append;
                            return;
                        }
                        // SelectedPage is compared with ImagePagesCount - 1, so it is treated as
                        // zero-based: only the last page counts as the end of the document.
                        if (commIcImage.ICImage.ImagePagesCount > 1 &&
                            imgEditComponent.SelectedPage == commIcImage.ICImage.ImagePagesCount - 1)
                        {
                            imgScanAcquireMode = ICImageAcquireMode.Append;
                            return;
                        }
                        if (commIcImage.ICImage.ImagePagesCount > 1 &&
                            imgEditComponent.SelectedPage < commIcImage.ICImage.ImagePagesCount -1)
                        {
                            imgScanAcquireMode = ICImageAcquireMode.Insert;
                            // This replaces any InsertAtPosition value the caller set; in Auto
                            // mode the editor's selection wins.
                            imgScanInsertPosition = imgEditComponent.SelectedPage;
                            return;
                        }
                        // Reached for a page count of 0, or for a selection beyond the last page.
                        imgScanAcquireMode = ICImageAcquireMode.Single;
                        return;
                    }
                    else
                    {
                        imgScanAcquireMode = ICImageAcquireMode.Single;
                        return;
                    }
                }
                else
                {
                    imgScanAcquireMode = imgAcquireMode;
                }
            }
        }

        /// <summary>
        /// Sends the output to the ImgEdit control.
        /// </summary>
        /// <param name="e">Sender object.</param>
        /// <param name="scanStartedArgs"></param>
        private void imgIcImgScan_ScanStarted(object e, ICImageScan.ScanStartedEventArgs scanStartedArgs)
        {
            if (this.ScanPageStarted != null)
            {
                ScanStartedEventArgs evArgs = new ScanStartedEventArgs();
                evArgs.Set_ImageBytes(scanStartedArgs.ScannedImage);
                this.ScanPageStarted(this, evArgs);
                // Handled is copied back so a subscriber can mark the page as handled for the
                // underlying scan object. With no subscriber, the scan object's own Handled value
                // is left untouched.
                scanStartedArgs.Handled = evArgs.Handled;
            }
        }

        /// <summary>
        /// Sends the output to the ImgEdit control.
        /// </summary>
        /// <param name="e">Sender object.</param>
        /// <param name="scanArgs"></param>
        private void imgIcImgScan_ScannedImage(object e, ICImageScan.ScanEventArgs scanArgs)
        {
            ScanEventArgs evArgs = new ScanEventArgs();
            evArgs.PagePosition = scanArgs.PagePosition;
            evArgs.ScannedFilename = scanArgs.ScannedFilename;
            evArgs.ScannedImage = scanArgs.ScannedImage;
            if (this.ScanPageReady != null)
            {
                this.ScanPageReady(this, evArgs);
            }

            // In Memory transfer the editor is not refreshed for each page; it is refreshed
            // through the manager's page events instead.
            if (imgScanTransferMode != ICImageTransferMode.Memory &&
                this.imgEditComponent != null)
            {
                this.imgEditComponent.ImgEditRefresh(false);
            }
        }

        /// <summary>
        /// Sends the output to the ImgEdit control.
        /// </summary>
        /// <param name="e">Sender object.</param>
        /// <param name="scanArgs"></param>
        private void imgIcImgScan_ScanFinished(object e, ICImageScan.ScanEventArgs scanArgs)
        {
            // Finish arguments carry only the file name. PagePosition stays 0 and ScannedImage
            // stays null.
            ScanEventArgs evArgs = new ScanEventArgs();
            evArgs.ScannedFilename = scanArgs.ScannedFilename;
            // In Memory transfer, ScanPageFinished is raised from imgIcImage_SaveFinished instead.
            // Each transfer mode raises it from exactly one place.
            if (imgScanTransferMode != ICImageTransferMode.Memory &&
                this.ScanPageFinished != null)
            {
                this.ScanPageFinished(this, evArgs);
            }

            // Raised in every transfer mode, after ScanPageFinished.
            if (this.ScanProcessFinished != null)
            {
                this.ScanProcessFinished(this, evArgs);
            }

            if (imgScanTransferMode != ICImageTransferMode.Memory &&
                this.imgEditComponent != null)
            {
                this.imgEditComponent.ImgEditRefresh(false);
            }
        }

        /// <summary>
        /// Raises the ImgEdit container when adding a new page.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="pageCount"></param>
        private void imgIcImage_AppendedPageFinished(object sender, int pageCount)
        {
            if (this.imgEditComponent != null)
            {
                imgEditComponent.ImgEditRefresh(false);
                // The editor is moved to the page number reported by the manager after the append.
                imgEditComponent.Page = pageCount;
            }
        }

        /// <summary>
        /// Raises the ImgEdit container when inserting a new page.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="pageIndex"></param>
        /// <param name="pageCount"></param>
        private void imgIcImage_InsertedPageFinished(object sender, int pageIndex, int pageCount)
        {
            if (this.imgEditComponent != null)
            {
                imgEditComponent.ImgEditRefresh(false);
                // The editor moves to pageCount even after an insert, not to pageIndex.
                imgEditComponent.Page = pageCount;
            }
        }

        private void imgIcImage_SaveFinished(object sender, ICImageOutputResult e)
        {
            // Only Memory transfer reports page completion here, and it uses the saved output file
            // name.
            if (imgScanTransferMode == ICImageTransferMode.Memory)
            {
                ScanEventArgs evArgs = new ScanEventArgs();
                evArgs.ScannedFilename = e.OutputFileName;
                if (this.ScanPageFinished != null)
                {
                    this.ScanPageFinished(this, evArgs);
                }
            }
        }
        #endregion

        #endregion 

        #region Public scanner methods

        /// <summary>
        /// Gets all avaliable scanner sources.
        /// </summary>
        /// <returns>A list containing the scanner device names.</returns>
        private ArrayList getSources()
        {
            // With no scan object an empty new list is returned, so callers never receive null
            // from this path.
            ArrayList sourcesList = new ArrayList();
            if (commIcImgScan != null)
            {
                sourcesList.Clear();
            }
            else
            {
                return sourcesList;
            }

            // This returns the scan object's own list, not a copy made here.
            sourcesList = commIcImgScan.GetAllSources;
            return sourcesList;
        }

        /// <summary>
        /// Opens the device selection dialog.
        /// </summary>
        /// <returns>True if the selection dialog was shown without errors.</returns>
        public bool SelectSource()
        {
            bool retValue = false;
            if (commIcImgScan != null)
            {
                try
                {
                    // The source list is refreshed before the dialog opens. The result is
                    // discarded.
                    getSources();
                    commIcImgScan.SelectSource();
                    retValue = true;
                }
                catch (Exception exc)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred.Invoke(this, LicenseSetInfo.ImageControlName, LicenseSetInfo.SourceClickName, exc.Message);
                        Set_LastErrMsg(exc.Message);
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Determines if the device is ready for scanning.
        /// </summary>
        /// <param name="SourceName">The name of an active device.</param>
        /// <returns>True if the device name is on the avaliable scanner sources list.</returns>
        public bool IsSourceActive(string SourceName)
        {
            bool retStatus = false;
            if (commIcImgScan != null)
            {
                try
                {
                    ArrayList sourcesList = getSources();
                    // ArrayList.Contains uses string equality, so the name must match exactly,
                    // including case.
                    retStatus = sourcesList.Contains(SourceName);
                }
                catch (Exception exc)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred.Invoke(this, LicenseSetInfo.ImageControlName, LicenseSetInfo.SourceName, exc.Message);
                        Set_LastErrMsg(exc.Message);
                    }
                }
            }
            return retStatus;
        }

        #endregion

        #region Public scan method

        /// <summary>
        /// Scans document images.
        /// </summary>
        public void Acquire()
        {
            if (commIcImgScan != null)
            {
                try
                {
                    // The mode is resolved first, because Set_UserProperties pushes the resolved
                    // mode and position to the scan object.
                    Set_ImageAcquireMode();
                    Set_UserProperties();
                    commIcImgScan.Acquire();
                }
                catch (Exception exc)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred.Invoke(this, LicenseSetInfo.ImageControlName, LicenseSetInfo.AcquireName, exc.Message);
                        Set_LastErrMsg(exc.Message);
                    }
                }
            }
        }

        #endregion
		
        #region component exposed implementations

        /// <summary>
        /// Finalizes when the component object removed.
        /// </summary>
        /// <param name="disposing">Specifies a disposing garbage collection task.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                if (commIcImgScan != null)
                {
                    commIcImgScan.Dispose();
                }

                if (imgEditComponent == null)
                {
                    // A manager that belongs to an attached ImgEdit is not closed here; only the
                    // component's own manager is.
                    if (commIcImage != null) commIcImage.Close();
                }

                if (this.objLicense != null)
                {
                    // The license is released and the field is cleared, so a repeated Dispose
                    // skips this step.
                    this.objLicense.Dispose();
                    this.objLicense = null;
                }

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// <see cref="LicenseProvider"/> class implementation to validate the registered license.
        /// </summary>
        internal sealed class LicenseProvider : System.ComponentModel.LicenseProvider
        {
            #region private implementations
			
            /// <summary>
            /// Variable to store the license context.
            /// </summary>
			private LicenseContext licContext;
			
            /// <summary>
            /// Variable to store the licensed object.
            /// </summary>
			private Type licType;
			
            ///<summary>
            /// Variable to store the protected resources.
            ///</summary>
			private ApplicationSecurity extraction;
			#endregion

            #region License provider methods

            /// <summary>
            /// Gets a valid license.
            /// </summary>
            /// <param name="context">An ImgScan context.</param>
            /// <param name="type">The licensed component.</param>
            /// <param name="instance">The licensed objecy instance.</param>
            /// <param name="allowExceptions">Just don't use this parameter.</param>
            /// <returns>A <see cref="ImgScan.License"/></returns>
            public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
            {
                string license = string.Empty;
                licContext = context;
                licType = type;
                // At runtime the key comes from the saved license context, and no exception is
                // thrown; every failure path shows a dialog and still returns a License.
                if (context.UsageMode == LicenseUsageMode.Runtime)
                {
                    license = context.GetSavedLicenseKey(type, null);

                    // ApplicationSecurity is created before the null check, so it receives a null
                    // key when none is saved.
                    extraction = new ApplicationSecurity(this, license);
                    if (license == null)
                    {
                        LicenseErrorDialog lisDialog = new LicenseErrorDialog(this);
                        lisDialog.ErrorDescription = LicenseSetInfo.ExceptionMessageBoxText;
                        lisDialog.ShowDialog();
                        // The returned license then holds a null key.
                        return new ImgScan.License(license);
                    }

                    // The license is verified only when it is neither locked by file nor a demo
                    // product; in both cases ReadedLicense is used as the key.
                    if (!extraction.LockedByFile && !extraction.IsDemoProduct)
                    {
                        extraction.VerifyLicense();
                        license = extraction.ReadedLicense;
                    }
                    else
                    {
                        license = extraction.ReadedLicense;
                    }

                    // The key is saved back to the context only when access is granted.
                    if (ObtainDesignAccess(LicenseUsageMode.Runtime))
                    {
                        //Stores the license key in the current context.
                        context.SetSavedLicenseKey(type, license);
                    }
                    else
                    {
                        LicenseErrorDialog lisDialog = new LicenseErrorDialog(this);
                        lisDialog.ErrorDescription = LicenseSetInfo.LicenseDevExcMessage;
                        lisDialog.ShowDialog();
                        return new ImgScan.License(license);
                    }
                }
                else
                {
                    // At design time no saved key is passed in, and the key is read from
                    // ApplicationSecurity itself.
                    extraction = new ApplicationSecurity(this, null);
                    if (ObtainDesignAccess(LicenseUsageMode.Designtime))
                    {
                        license = extraction.ReadedLicense;
                        context.SetSavedLicenseKey(type, license);
                    }
                    else
                    {
                        // This exception propagates out of LicenseManager.Validate in the ImgScan
                        // constructor, so the component is not created at design time.
                        throw new LicenseException(type);
                    }
                }

                //Returns the license
                return new ImgScan.License(license);
            }

            /// <summary>
            /// Obtains an active license by the specified usage context.
            /// </summary>
            /// <param name="context">The license usage mode.</param>
            /// <returns>True if it has obtained a valid license.</returns>
            private bool ObtainDesignAccess(LicenseUsageMode context)
            {
                // At design time, a listed product or a non-empty machine code grants access; an
                // empty machine code denies it.
                if (context == LicenseUsageMode.Designtime)
                {
                    if (Array.IndexOf(extraction.Products, Imaging_Constants.CommProductID) != -1)
                    {
                        return true;
                    }

                    else if (!string.IsNullOrEmpty(extraction.CPUKeyCode))
                    {
                        if (!LicenseInstance.RegDialogVisibility)
                        {
                            try
                            {
                                //ask user for majorversion
                                RegistrationDialog register = new RegistrationDialog(this);
                                register.Registration = extraction;
                                // Dialog failures are swallowed so that the designer continues and
                                // access is still granted.
                                register.ShowDialog();
                            }
                            catch { }
                        }

                        // Access is granted whether or not the registration dialog was shown or
                        // completed.
                        return true;
                    }

                    //If the machine code is empty displays a message and denies access.
                    if (extraction.CPUKeyCode == string.Empty)
                    {
                        if (!LicenseInstance.ExDialogVisibility)
                        {
                            try
                            {
                                LicenseErrorDialog errdlg = new LicenseErrorDialog(this);
                                errdlg.ErrorDescription = LicenseSetInfo.DevWarningText;
                                errdlg.ShowDialog();
                            }
                            catch { }
                        }

                        return false;
                    }
                }

                //The dialog is shown only if the product is not found. Runtime majorVersion dialog.
                if (context == LicenseUsageMode.Runtime)
                {
                    // At runtime this method always returns true; it only decides whether the
                    // registration dialog appears.
                    if (Array.IndexOf(extraction.Products, Imaging_Constants.CommProductID) == -1
                        && !LicenseInstance.RegDialogVisibility)
                    {
                        RunTimeRegistrationDialog regDialog = new RunTimeRegistrationDialog(this);
                        regDialog.IsMethodCall = false;
                        regDialog.ShowDialog();
                    }
                }
                return true;
            }
            #endregion
        }

        /// <summary>
        /// The <see cref="ImgScan.License"/> class. Derives from <see cref="System.ComponentModel.License" />.
        /// </summary>
        internal sealed class License : System.ComponentModel.License
        {
            /// <summary>
            /// Variable to store the license key.
            /// </summary>
            private string _license = string.Empty;

            /// <summary>
            /// Constructs a new <see cref="ImgScan.License"/>
            /// class with the given information.
            /// </summary>
            ///  <param name="lKey">License key.</param>
            internal License(string lKey)
            {
                // The key may be null when the runtime license lookup found no saved key.
                _license = lKey;
            }

            #region ImgScan.License Members
            
            /// <summary>
            /// <see cref="ImgScan.License"/> override. Gets the product license key.
            /// </summary>
            public override string LicenseKey
            {
                get { return _license; }
            }

            ///<summary>
            ///<see cref="ImgScan.License"/> override. Releases the license key.
            ///</summary>
            public override void Dispose()
            {
                //there is nothing to dispose in this license class.
            }
            #endregion
        }
        #endregion

        #region ImgScan public classes
        /// <summary>
        /// <see cref="EventArgs"/> class which represents the image being scanned.
        /// </summary>
        public class ScanEventArgs : EventArgs
        {
            #region private implementations
            private string argsScannedFilename = null;
            private byte[] argsScannedImage = null;
            private int argsPagePosition;
            #endregion

            #region public implementations
            /// <summary>
            /// Returns the full filename of the scanned image.
            /// </summary>
            public string ScannedFilename
            {
                get { return argsScannedFilename; }
                set { argsScannedFilename = value; }
            }

            /// <summary>
            /// Returns scanned the image as a byte array.
            /// </summary>
            public byte[] ScannedImage
            {
                get { return argsScannedImage; }
                set { argsScannedImage = value; }
            }
			
            /// <summary>
            /// Returns the position of the scanned image in the ImageManager's ImagePagesCollection.
            /// </summary>
            public int PagePosition
            {
                get { return argsPagePosition; }
                set { argsPagePosition = value; }
            }
            #endregion
        }

        /// <summary>
        /// <see cref="EventArgs"/> class which represents the image being scanned..
        /// </summary>
        public class ScanStartedEventArgs : EventArgs
        {
            #region private implementations
            private bool isHandeled;
            private byte[] argsScannedImage = null;
            #endregion

            #region public implementations
            public bool Handled
            {
                get { return isHandeled; }
                set { isHandeled = value; }
            }

            /// <summary>
            /// Returns scanned the image as a byte array.
            /// </summary>
            public byte[] ScannedImage
            {
                get { return argsScannedImage; }
            }
            #endregion

            #region access methods

            internal void Set_ImageBytes(byte[] value)
            {
                argsScannedImage = value;
            }
            #endregion
        }

        /// <summary>
        /// Represents the method to be called when the scan of a page starts.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e"><see cref="ImgScan.ScanStartedEventArgs"/></param>
        public delegate void ScanPageStartedHandler(object sender, ImgScan.ScanStartedEventArgs e);

        /// <summary>
        /// Represents the method to be called when a scanned page is loaded.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e"><see cref="ImgScan.ScanEventArgs"/></param>
        public delegate void ScanPageReadyHandler(object sender, ImgScan.ScanEventArgs e);

        /// <summary>
        /// Represents the method to be called when a scanned page is finished.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e"><see cref="ImgScan.ScanEventArgs"/></param>
        public delegate void ScanPageFinishedHandler(object sender, ImgScan.ScanEventArgs e);

        /// <summary>
        /// Represents the method to be called when the scan process is finished.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e"><see cref="ImgScan.ScanEventArgs"/></param>
        public delegate void ScanProcessFinishedHandler(object sender, ImgScan.ScanEventArgs e);

        /// <summary>
        /// Represents the method to be called when an error is occurred.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="ControlName">Returns the component name where the problem was found.</param>
        /// <param name="MethodName">The method where the method was found</param>
        /// <param name="ErrorMessage">Specifies the error message</param>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

        /// <summary>
        /// The <see cref="ImgScan.ICImageTransferMode"/> enum.
        /// Specifies the scan image transfer mode
        /// </summary>
        public enum ICImageTransferMode
        {
            Native = 0,
            File = 1,
            Memory = 2
        }

        /// <summary>
        /// The <see cref="ImgScan.ICImageAcquireMode"/> enum.
        /// Specifies the scan image acquire mode
        /// </summary>
        public enum ICImageAcquireMode
        {
            Auto = 0,
            Single = 1,
            Append = 2,
            Insert = 3
        }

        /// <summary>
        /// The <see cref="ImgScan.ICImageOutputFormat"/> enum.
        /// Specifies the scan image format definition.
        /// </summary>
        public enum ICImageOutputFormat
        {
            DEFAULT = -2,
            BMP = 0,
            JPEG = 2,
            PNG = 13,
            TIFF = 18,
            GIF = 25,
            PDF = 40
        }

        /// <summary>
        /// The <see cref="ImgScan.ICPritaRiaression"/> enum.
        /// Specifies possible compression algorithms for scanned images.
        /// </summary>
        public enum ICPritaRiaression
        {
            DEFAULT = 0,
            NONE = 1,
            RLE = 2,
            CCITT3 = 3,
            CCITT4 = 4,
            LZW = 5,
            JPEG = 7
        }
        #endregion
    }
}
