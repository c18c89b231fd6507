/*
 * Stores settings in three groups, namely barcode separation, blank page and image barcode
 * reading, as properties over private fields with no validation or logic of their own. The
 * constructor sets every field through its property, so a new instance starts with empty, non-null
 * barcode type and orientation lists and fixed scalar defaults. The component-model attributes
 * shape how a PropertyGrid shows the object: Description fills its help pane, Browsable(false)
 * hides the two list properties, and a value equal to its DefaultValue is drawn in normal rather
 * than bold type and can be restored through Reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CyraNia.Core;
using CyraNia.Imaging;

namespace CyraNia.Core.Imaging
{
    public class ICSeparationSettings
    {
        //Barcodes
        private List<ICImageBarcodeType> barcodeTypes;
        /// <summary>
        /// After construction neither list is null, unless a caller assigns null through a setter,
        /// since the setters accept any value.
        /// </summary>
        private List<ICImageBarcodeOrientation> barcodeOrientations;
        private string barcodeSeparationValue;
        /// <summary>
        /// Exposed as PageCountSeparationValue rather than under its own name; it starts at 0.
        /// </summary>
        private int barcodePageCountSeparationValue;
        private bool isBarcodeInFirstPage;
        private bool removeBarcodePage;
        //Blank Page
        private double blankPageTolerance;
        private int blankPageMargin;
        private bool blankPageRemoveBorders;
        private bool blankPageRemoveEmptyData;
        //Image Barcodes
        private bool stopOnFirstResult;
        private bool enableCheckDigit;
        /// <summary>
        /// Holds an enum value even though the attribute on its property gives a Boolean default.
        /// </summary>
        private ICImageBarcodeSearchMode imageBarcodeSearchMode;

        /// <summary>
        /// Browsable(false) hides this list from a PropertyGrid; it stays readable and writable
        /// from code.
        /// </summary>
        [Description("Gets or sets the barcode separation type.")]
        [Browsable(false)]
        public List<ICImageBarcodeType> BarcodeTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barcodeTypes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Stores the caller's list reference, so later changes the caller makes to that
                // list also show up here.
                this.barcodeTypes = value;
                return;
            }
        }
        [Browsable(false)]
        [Description("Gets or sets the barcode orientations.")]
        public List<ICImageBarcodeOrientation> BarcodeOrientations
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barcodeOrientations;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.barcodeOrientations = value;
                return;
            }
        }
        /// <summary>
        /// The empty-string DefaultValue equals the value the constructor assigns, so a fresh
        /// instance shows this property as unchanged.
        /// </summary>
        [DefaultValue("")]
        [Description("Gets or sets the barcode separation value.")]
        public String BarcodeSeparationValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barcodeSeparationValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.barcodeSeparationValue = value;
                return;
            }
        }
        /// <summary>
        /// Any int is stored, including zero and negative numbers, because the setter does no range
        /// check.
        /// </summary>
        [DefaultValue(0)]
        [Description("Gets or sets the page count separation value.")]
        public int PageCountSeparationValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barcodePageCountSeparationValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.barcodePageCountSeparationValue = value;
                return;
            }
        }
        /// <summary>
        /// Both boolean defaults in this group are true, and the constructor sets both to true.
        /// </summary>
        [DefaultValue(true)]
        [Description("Gets or sets if the barcode is in the first page.")]
        public bool IsBarcodeInFirstPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isBarcodeInFirstPage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isBarcodeInFirstPage = value;
                return;
            }
        }
        [DefaultValue(true)]
        [Description("Gets or sets the remove barcode page value.")]
        public bool RemoveBarcodePage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.removeBarcodePage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.removeBarcodePage = value;
                return;
            }
        }
        /// <summary>
        /// Stored exactly as given with no range check; 0.06 is both the attribute default and the
        /// value the constructor assigns.
        /// </summary>
        [DefaultValue(0.06)]
        [Description("Gets or sets the blank page tolerance value.")]
        public double BlankPageTolerance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.blankPageTolerance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.blankPageTolerance = value;
                return;
            }
        }
        /// <summary>
        /// An int like the page count, defaulting to 10 in both the attribute and the constructor.
        /// </summary>
        [DefaultValue(10)]
        [Description("Gets or sets the blank page margin value.")]
        public int BlankPageMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.blankPageMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.blankPageMargin = value;
                return;
            }
        }
        [Description("Gets or sets the blank page remove black borders value.")]
        [DefaultValue(false)]
        public bool BlankPageRemoveBorders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.blankPageRemoveBorders;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.blankPageRemoveBorders = value;
                return;
            }
        }
        [Description("Gets or sets the blank page remove empty data value.")]
        [DefaultValue(false)]
        public bool BlankPageRemoveEmptyData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.blankPageRemoveEmptyData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.blankPageRemoveEmptyData = value;
                return;
            }
        }
        /// <summary>
        /// Both attributes share one bracket here, which is the same as listing them separately.
        /// </summary>
        [Description("Gets or sets the stop reading on first result."), DefaultValue(false)]
        public bool StopOnFirstResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stopOnFirstResult;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stopOnFirstResult = value;
                return;
            }
        }
        /// <summary>
        /// Starts as true, unlike StopOnFirstResult, which starts as false.
        /// </summary>
        [DefaultValue(true)]
        [Description("Enabled or disables the barcode check digit.")]
        public bool EnableCheckDigit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.enableCheckDigit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.enableCheckDigit = value;
                return;
            }
        }
        /// <summary>
        /// The constructor sets this to ICImageBarcodeSearchMode.Fast.
        /// </summary>
        [Description(" Gets or sets the barcode search mode."), DefaultValue(false)]
        public ICImageBarcodeSearchMode ImageBarcodeSearchMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imageBarcodeSearchMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.imageBarcodeSearchMode = value;
                return;
            }
        }
        /// <summary>
        /// Assigns through the public setters rather than the fields; because each setter only
        /// stores its value, the result matches writing the fields directly, and any logic placed
        /// in a setter would also run here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICSeparationSettings()
        {
            //Barcode
            BarcodeTypes = new List<ICImageBarcodeType>();
            // Each instance gets its own empty list, so two settings objects share an orientation
            // list only if a caller assigns the same list to both.
            BarcodeOrientations = new List<ICImageBarcodeOrientation>();
            BarcodeSeparationValue = "";
            PageCountSeparationValue = 0;
            IsBarcodeInFirstPage = true;
            RemoveBarcodePage = true;
            //Blank Page
            BlankPageTolerance = 0.06;
            // The blank page defaults are tolerance 0.06, margin 10 and both removal flags false.
            BlankPageMargin = 10;
            BlankPageRemoveBorders = false;
            BlankPageRemoveEmptyData = false;
            //Image Barcodes
            StopOnFirstResult = false;
            EnableCheckDigit = true;
            // The enum default is assigned last, after the boolean reading options.
            ImageBarcodeSearchMode = ICImageBarcodeSearchMode.Fast;
            return;
        }
    }
}
