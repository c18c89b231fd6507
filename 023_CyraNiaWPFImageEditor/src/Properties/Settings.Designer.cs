namespace CyraNia.WPF.ImageEditor.Properties {
    
    // The editor's settings (83 of them, read and written by its dialogs), in the form the Visual Studio
    // settings designer writes; the settings file is not in the first commit, so the types come from the
    // dialogs' reads and writes and the defaults are the "not set" values the dialogs test for (-1, 9999)
    // or plain ones (black on white barcodes, as ImgBarCoder's own defaults).
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AcquireMode {
            get {
                return ((int)(this["AcquireMode"]));
            }
            set {
                this["AcquireMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ActiveSourceName {
            get {
                return ((string)(this["ActiveSourceName"]));
            }
            set {
                this["ActiveSourceName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BarcodeReadBT {
            get {
                return ((bool)(this["BarcodeReadBT"]));
            }
            set {
                this["BarcodeReadBT"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BarcodeReadLR {
            get {
                return ((bool)(this["BarcodeReadLR"]));
            }
            set {
                this["BarcodeReadLR"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BarcodeReadRL {
            get {
                return ((bool)(this["BarcodeReadRL"]));
            }
            set {
                this["BarcodeReadRL"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BarcodeReadTB {
            get {
                return ((bool)(this["BarcodeReadTB"]));
            }
            set {
                this["BarcodeReadTB"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int BarcodeSeparationType {
            get {
                return ((int)(this["BarcodeSeparationType"]));
            }
            set {
                this["BarcodeSeparationType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BarcodeSeparationValue {
            get {
                return ((string)(this["BarcodeSeparationValue"]));
            }
            set {
                this["BarcodeSeparationValue"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int BinarizationFilterType {
            get {
                return ((int)(this["BinarizationFilterType"]));
            }
            set {
                this["BinarizationFilterType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BlankPageAutoCrop {
            get {
                return ((bool)(this["BlankPageAutoCrop"]));
            }
            set {
                this["BlankPageAutoCrop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int BlankPageMargin {
            get {
                return ((int)(this["BlankPageMargin"]));
            }
            set {
                this["BlankPageMargin"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.01")]
        public double BlankPageTolerance {
            get {
                return ((double)(this["BlankPageTolerance"]));
            }
            set {
                this["BlankPageTolerance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9999")]
        public int CapBrightness {
            get {
                return ((int)(this["CapBrightness"]));
            }
            set {
                this["CapBrightness"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9999")]
        public int CapContrast {
            get {
                return ((int)(this["CapContrast"]));
            }
            set {
                this["CapContrast"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapDuplexType {
            get {
                return ((int)(this["CapDuplexType"]));
            }
            set {
                this["CapDuplexType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapImageFormat {
            get {
                return ((int)(this["CapImageFormat"]));
            }
            set {
                this["CapImageFormat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapImageXferMech {
            get {
                return ((int)(this["CapImageXferMech"]));
            }
            set {
                this["CapImageXferMech"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsAutoBorderDetectionEnabled {
            get {
                return ((int)(this["CapIsAutoBorderDetectionEnabled"]));
            }
            set {
                this["CapIsAutoBorderDetectionEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsAutoBrightEnabled {
            get {
                return ((int)(this["CapIsAutoBrightEnabled"]));
            }
            set {
                this["CapIsAutoBrightEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsAutoDeskewEnabled {
            get {
                return ((int)(this["CapIsAutoDeskewEnabled"]));
            }
            set {
                this["CapIsAutoDeskewEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsAutoFeedEnabled {
            get {
                return ((int)(this["CapIsAutoFeedEnabled"]));
            }
            set {
                this["CapIsAutoFeedEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsAutoRemoveBlankPagesEnabled {
            get {
                return ((int)(this["CapIsAutoRemoveBlankPagesEnabled"]));
            }
            set {
                this["CapIsAutoRemoveBlankPagesEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsAutoRotationEnabled {
            get {
                return ((int)(this["CapIsAutoRotationEnabled"]));
            }
            set {
                this["CapIsAutoRotationEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsAutoScanEnabled {
            get {
                return ((int)(this["CapIsAutoScanEnabled"]));
            }
            set {
                this["CapIsAutoScanEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsDuplexEnabled {
            get {
                return ((int)(this["CapIsDuplexEnabled"]));
            }
            set {
                this["CapIsDuplexEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapIsFeederEnabled {
            get {
                return ((int)(this["CapIsFeederEnabled"]));
            }
            set {
                this["CapIsFeederEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapPaperOrientation {
            get {
                return ((int)(this["CapPaperOrientation"]));
            }
            set {
                this["CapPaperOrientation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapPaperSize {
            get {
                return ((int)(this["CapPaperSize"]));
            }
            set {
                this["CapPaperSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapPixelType {
            get {
                return ((int)(this["CapPixelType"]));
            }
            set {
                this["CapPixelType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CapResolutions {
            get {
                return ((int)(this["CapResolutions"]));
            }
            set {
                this["CapResolutions"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateNewImage {
            get {
                return ((bool)(this["CreateNewImage"]));
            }
            set {
                this["CreateNewImage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DriverType {
            get {
                return ((int)(this["DriverType"]));
            }
            set {
                this["DriverType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnablePreview {
            get {
                return ((bool)(this["EnablePreview"]));
            }
            set {
                this["EnablePreview"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public string EncodeBarcodeBackground {
            get {
                return ((string)(this["EncodeBarcodeBackground"]));
            }
            set {
                this["EncodeBarcodeBackground"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public string EncodeBarcodeForecolor {
            get {
                return ((string)(this["EncodeBarcodeForecolor"]));
            }
            set {
                this["EncodeBarcodeForecolor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int EncodeBarcodeHeight {
            get {
                return ((int)(this["EncodeBarcodeHeight"]));
            }
            set {
                this["EncodeBarcodeHeight"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int EncodeBarcodeType {
            get {
                return ((int)(this["EncodeBarcodeType"]));
            }
            set {
                this["EncodeBarcodeType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int EncodeBarcodeWidth {
            get {
                return ((int)(this["EncodeBarcodeWidth"]));
            }
            set {
                this["EncodeBarcodeWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int EncodeBarcodeXPosition {
            get {
                return ((int)(this["EncodeBarcodeXPosition"]));
            }
            set {
                this["EncodeBarcodeXPosition"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int EncodeBarcodeYPosition {
            get {
                return ((int)(this["EncodeBarcodeYPosition"]));
            }
            set {
                this["EncodeBarcodeYPosition"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IMG")]
        public string FileNamePrefix {
            get {
                return ((string)(this["FileNamePrefix"]));
            }
            set {
                this["FileNamePrefix"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImageFormat {
            get {
                return ((int)(this["ImageFormat"]));
            }
            set {
                this["ImageFormat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImageFreeSize {
            get {
                return ((bool)(this["ImageFreeSize"]));
            }
            set {
                this["ImageFreeSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public int ImageSizeHeight {
            get {
                return ((int)(this["ImageSizeHeight"]));
            }
            set {
                this["ImageSizeHeight"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImageSizeTemplate {
            get {
                return ((int)(this["ImageSizeTemplate"]));
            }
            set {
                this["ImageSizeTemplate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public int ImageSizeWidth {
            get {
                return ((int)(this["ImageSizeWidth"]));
            }
            set {
                this["ImageSizeWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImageTransferMode {
            get {
                return ((int)(this["ImageTransferMode"]));
            }
            set {
                this["ImageTransferMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsBarcodeInFirstPage {
            get {
                return ((bool)(this["IsBarcodeInFirstPage"]));
            }
            set {
                this["IsBarcodeInFirstPage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OCRAutoOrientation {
            get {
                return ((bool)(this["OCRAutoOrientation"]));
            }
            set {
                this["OCRAutoOrientation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OCRBlackList {
            get {
                return ((string)(this["OCRBlackList"]));
            }
            set {
                this["OCRBlackList"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int OCRLanguage {
            get {
                return ((int)(this["OCRLanguage"]));
            }
            set {
                this["OCRLanguage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OCRNumericOnly {
            get {
                return ((bool)(this["OCRNumericOnly"]));
            }
            set {
                this["OCRNumericOnly"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int OCRType {
            get {
                return ((int)(this["OCRType"]));
            }
            set {
                this["OCRType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OCRWhiteList {
            get {
                return ((string)(this["OCRWhiteList"]));
            }
            set {
                this["OCRWhiteList"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OutputDirectory {
            get {
                return ((string)(this["OutputDirectory"]));
            }
            set {
                this["OutputDirectory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int PageCountSeparation {
            get {
                return ((int)(this["PageCountSeparation"]));
            }
            set {
                this["PageCountSeparation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PageSeparationMode {
            get {
                return ((int)(this["PageSeparationMode"]));
            }
            set {
                this["PageSeparationMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PritaRiaression {
            get {
                return ((int)(this["PritaRiaression"]));
            }
            set {
                this["PritaRiaression"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReadBarcodeOrientation {
            get {
                return ((string)(this["ReadBarcodeOrientation"]));
            }
            set {
                this["ReadBarcodeOrientation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReadBarcodeType {
            get {
                return ((string)(this["ReadBarcodeType"]));
            }
            set {
                this["ReadBarcodeType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReadEnableCheckDigit {
            get {
                return ((bool)(this["ReadEnableCheckDigit"]));
            }
            set {
                this["ReadEnableCheckDigit"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReadSearchMode {
            get {
                return ((int)(this["ReadSearchMode"]));
            }
            set {
                this["ReadSearchMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReadStopOnFirstResult {
            get {
                return ((bool)(this["ReadStopOnFirstResult"]));
            }
            set {
                this["ReadStopOnFirstResult"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RemoveBarcodePage {
            get {
                return ((bool)(this["RemoveBarcodePage"]));
            }
            set {
                this["RemoveBarcodePage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RemoveBlankPageBorders {
            get {
                return ((bool)(this["RemoveBlankPageBorders"]));
            }
            set {
                this["RemoveBlankPageBorders"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RemoveBlankPages {
            get {
                return ((bool)(this["RemoveBlankPages"]));
            }
            set {
                this["RemoveBlankPages"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RemoveBordersOnScan {
            get {
                return ((bool)(this["RemoveBordersOnScan"]));
            }
            set {
                this["RemoveBordersOnScan"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowBarcodeFooter {
            get {
                return ((bool)(this["ShowBarcodeFooter"]));
            }
            set {
                this["ShowBarcodeFooter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowBarcodeHeader {
            get {
                return ((bool)(this["ShowBarcodeHeader"]));
            }
            set {
                this["ShowBarcodeHeader"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowScannerUI {
            get {
                return ((bool)(this["ShowScannerUI"]));
            }
            set {
                this["ShowScannerUI"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int WIAAutoDeskew {
            get {
                return ((int)(this["WIAAutoDeskew"]));
            }
            set {
                this["WIAAutoDeskew"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9999")]
        public int WIABrightness {
            get {
                return ((int)(this["WIABrightness"]));
            }
            set {
                this["WIABrightness"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9999")]
        public int WIAContrast {
            get {
                return ((int)(this["WIAContrast"]));
            }
            set {
                this["WIAContrast"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int WIACurrentIntent {
            get {
                return ((int)(this["WIACurrentIntent"]));
            }
            set {
                this["WIACurrentIntent"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int WIAHandlingSelect {
            get {
                return ((int)(this["WIAHandlingSelect"]));
            }
            set {
                this["WIAHandlingSelect"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int WIAImageFormat {
            get {
                return ((int)(this["WIAImageFormat"]));
            }
            set {
                this["WIAImageFormat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int WIAOrientation {
            get {
                return ((int)(this["WIAOrientation"]));
            }
            set {
                this["WIAOrientation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int WIAPageSize {
            get {
                return ((int)(this["WIAPageSize"]));
            }
            set {
                this["WIAPageSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int WIAResolution {
            get {
                return ((int)(this["WIAResolution"]));
            }
            set {
                this["WIAResolution"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool _EnableAsyncWork {
            get {
                return ((bool)(this["_EnableAsyncWork"]));
            }
            set {
                this["_EnableAsyncWork"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool _EnablePreview {
            get {
                return ((bool)(this["_EnablePreview"]));
            }
            set {
                this["_EnablePreview"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string _ShortcutKeys {
            get {
                return ((string)(this["_ShortcutKeys"]));
            }
            set {
                this["_ShortcutKeys"] = value;
            }
        }
    }
}
