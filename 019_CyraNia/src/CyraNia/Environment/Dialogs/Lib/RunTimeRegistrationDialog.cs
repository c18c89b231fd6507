/*
 * Shows a top-most registration dialog that marks product licences with dot images and runs a
 * one-second countdown before OK is enabled and the form may close. The constructor compares
 * public key tokens between the request object's assembly and the calling assembly, then wires
 * Load and FormClosing. On Load the two dot bitmaps are read from embedded resources, the product
 * rows are coloured from LicenseInstance, and a timer starts whose ticks advance
 * _CallingActionIndex and _MinCount. FormClosing reads that same index, so closing stays blocked
 * until the countdown has run.
 */
namespace CyraNia.Environment.Dialogs.Win32
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public class RunTimeRegistrationDialog : Form
    {
        /// <summary>
        /// Counts timer ticks; compared with _CountdownLength both to end the countdown and to
        /// allow closing.
        /// </summary>
        private int _CallingActionIndex;
        /// <summary>
        /// Number shown on the button; it drops by one per tick while _CallingActionIndex rises.
        /// </summary>
        private int _MinCount = 9;
        private int _CountdownLength = 9;
        private Timer _Timer;
        private Bitmap bmGreenDot;
        private Bitmap bmRedDot;
        private System.ComponentModel.IContainer components;
        internal Label lblArch;
        internal Label lblOS;
        internal Button OKButton;
        internal LinkLabel LinkLabel;
        internal Label llabelProductsPresent;
        internal Label lblTitle;
        internal PictureBox PictureBox;
        private PictureBox pbBasics;
        private Label lblrdBasic;
        private PictureBox picGreenDot11;
        private Label lblrdBimimaticPlus;
        private PictureBox picGreenDot10;
        private Label lblrdBimimatic;
        private PictureBox picGreenDot9;
        private Label lblrdImageVam;

        /// <summary>
        /// Any exception here is rethrown as a plain Exception whose message is ErrorMessage42
        /// followed by the inner message, so the form is never built for a rejected caller. This
        /// includes the failed check and a NullReferenceException for a null Request.
        /// </summary>
        public RunTimeRegistrationDialog(object Request)
        {
            Assembly requestAssembly = null;
            try
            {
                Assembly assembly = Assembly.GetAssembly(Request.GetType());
                {
                    requestAssembly = assembly;
                }
                if (!IsTrustedCaller(requestAssembly))
                {
                    throw new Exception(CyraNiaMessageResourcesUtility.GetString("ErrorMessage41"));
                }
            }
            catch (Exception exception)
            {
                throw new Exception(CyraNiaMessageResourcesUtility.GetString("ErrorMessage42") + exception.Message);
            }
            Load += new EventHandler(RunTimeRegistrationDialog_Load);
            FormClosing += new FormClosingEventHandler(RunTimeRegistrationDialog_FormClosing);
            InitializeComponent();
        }

        /// <summary>
        /// Compares 31 characters from the last "PublicKeyToken=" in each full name: 15 for the key
        /// plus 16 hex digits. If the key is absent, LastIndexOf gives -1, and
        /// "PublicKeyToken=null" leaves only 19 characters; either way Substring throws and the
        /// catch returns false.
        /// </summary>
        private bool IsTrustedCaller(Assembly requestAssembly)
        {
            try
            {
                string requestName = requestAssembly.FullName;
                string callerName = Assembly.GetCallingAssembly().FullName;
                int callerIndex = callerName.LastIndexOf("PublicKeyToken=");
                int requestIndex = requestName.LastIndexOf("PublicKeyToken=");
                string callerPart = callerName.Substring(callerIndex, 0x1f);
                string requestPart = requestName.Substring(requestIndex, 0x1f);
                return (callerPart.Equals(requestPart) ? true : false);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Write-only; sets both countdown fields to 4 or 9. Set it before the form loads, because
        /// StartCountdown reads _MinCount for the first button text.
        /// </summary>
        public bool IsMethodCall
        {
            set
            {
                if (value)
                {
                    _MinCount = 4;
                    _CountdownLength = 4;
                }
                else
                {
                    _MinCount = 9;
                    _CountdownLength = 9;
                }
            }
        }

        private void RunTimeRegistrationDialog_Load(object sender, EventArgs e)
        {
            LicenseInstance.RegDialogVisibility = true;
            Stream manifestResourceStream = null;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            Stream stream = executingAssembly.GetManifestResourceStream("CyraNia.Environment.Resources.GreenBDot.bmp");
            {
                manifestResourceStream = stream;
            }
            Bitmap bitmap = new Bitmap(manifestResourceStream);
            Stream stream1 = executingAssembly.GetManifestResourceStream("CyraNia.Environment.Resources.RedBDot.bmp");
            {
                manifestResourceStream = stream1;
            }
            // The first resource's bitmap is held in bmRedDot and the second's in bmGreenDot.
            // lblArch, lblOS and every dot image take their pixels from these two fields.
            bmRedDot = bitmap;
            bmGreenDot = new Bitmap(manifestResourceStream);
            lblArch.Image = bmGreenDot;
            lblOS.Image = bmRedDot;
            // Invoke needs the window handle, which exists once Load fires; images are set before
            // the timer starts.
            SetLicenseImages();
            StartCountdown();
        }

        private void RunTimeRegistrationDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request is cancelled until _CallingActionIndex reaches _CountdownLength;
            // with the default of 9 that happens after the ninth tick.
            int tabIndex = _CallingActionIndex;
            int num = _CountdownLength;
            if (tabIndex < num)
            {
                FormClosingEventArgs closingArgs = e;
                closingArgs.Cancel = true;
                return;
            }
        }

        private void TickTimer(object sender, EventArgs e)
        {
            base.Invoke(new MethodInvoker(IncrementTabIndex));
        }

        private void SetLicenseImages()
        {
            if (!LicenseInstance.LicensePresent)
            {
                base.Invoke(new MethodInvoker(SetradiobuttonsIntoRedImages));
            }
            else
            {
                base.Invoke(new MethodInvoker(SetProductImages));
            }
        }

        private void StartCountdown()
        {
            Button oKButton = OKButton;
            // Shows _MinCount + 1 (10 by default) because the first tick shows _MinCount (9).
            // string.Concat treats the two null slots as empty.
            string[] strArrays = new string[] { CyraNiaMessageResourcesUtility.GetString("ErrorMessage19"), (_MinCount + 1).ToString(), null, null, null };
            strArrays[2] = CyraNiaMessageResourcesUtility.GetString("ErrorMessage20");
            oKButton.Text = string.Concat(strArrays);
            _Timer = new Timer();
            _Timer.Tick += new EventHandler(TickTimer);
            // 0x3e8 is 1000 ms, so one tick per second.
            _Timer.Interval = 0x3e8;
            _Timer.Enabled = true;
            _Timer.Start();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed, top-most layout. OK starts disabled, most texts come from
        /// CyraNiaMessageResourcesUtility, and the four dot PictureBoxes stay empty until
        /// SetLicenseImages fills them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RunTimeRegistrationDialog));
            lblOS = new Label();
            lblArch = new Label();
            OKButton = new Button();
            LinkLabel = new LinkLabel();
            llabelProductsPresent = new Label();
            lblTitle = new Label();
            PictureBox = new PictureBox();
            pbBasics = new PictureBox();
            lblrdBasic = new Label();
            picGreenDot11 = new PictureBox();
            lblrdBimimaticPlus = new Label();
            picGreenDot10 = new PictureBox();
            lblrdBimimatic = new Label();
            picGreenDot9 = new PictureBox();
            lblrdImageVam = new Label();
            ((ISupportInitialize)PictureBox).BeginInit();
            ((ISupportInitialize)pbBasics).BeginInit();
            ((ISupportInitialize)picGreenDot11).BeginInit();
            ((ISupportInitialize)picGreenDot10).BeginInit();
            ((ISupportInitialize)picGreenDot9).BeginInit();
            base.SuspendLayout();
            lblOS.Anchor = AnchorStyles.Bottom;
            lblOS.ImageAlign = ContentAlignment.MiddleLeft;
            lblOS.Location = new System.Drawing.Point(109, 104);
            lblOS.Name = "lblOS";
            lblOS.Size = new System.Drawing.Size(105, 16);
            lblOS.TabIndex = 39;
            lblOS.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage25");
            lblOS.TextAlign = ContentAlignment.MiddleCenter;
            lblArch.Anchor = AnchorStyles.Bottom;
            lblArch.ImageAlign = ContentAlignment.MiddleLeft;
            lblArch.Location = new System.Drawing.Point(11, 104);
            lblArch.Name = "lblArch";
            lblArch.Size = new System.Drawing.Size(92, 16);
            lblArch.TabIndex = 38;
            lblArch.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage26");
            lblArch.TextAlign = ContentAlignment.MiddleCenter;
            OKButton.Anchor = AnchorStyles.Bottom;
            OKButton.Enabled = false;
            OKButton.Location = new System.Drawing.Point(273, 123);
            OKButton.Name = "OKButton";
            OKButton.Size = new System.Drawing.Size(67, 23);
            OKButton.TabIndex = 37;
            OKButton.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage18");
            OKButton.Click += new EventHandler(OKButton_Click);
            LinkLabel.Anchor = AnchorStyles.Bottom;
            LinkLabel.AutoSize = true;
            LinkLabel.Location = new System.Drawing.Point(121, 128);
            LinkLabel.Name = "LinkLabel";
            LinkLabel.Size = new System.Drawing.Size(139, 13);
            LinkLabel.TabIndex = 36;
            LinkLabel.TabStop = true;
            LinkLabel.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage21");
            llabelProductsPresent.Anchor = AnchorStyles.Bottom;
            llabelProductsPresent.AutoSize = true;
            llabelProductsPresent.Location = new System.Drawing.Point(11, 129);
            llabelProductsPresent.Name = "llabelProductsPresent";
            llabelProductsPresent.Size = new System.Drawing.Size(105, 13);
            llabelProductsPresent.TabIndex = 35;
            llabelProductsPresent.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage22");
            lblTitle.AutoSize = true;
            lblTitle.Location = new System.Drawing.Point(63, 9);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(151, 13);
            lblTitle.TabIndex = 34;
            lblTitle.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage23");
            PictureBox.Image = (Image)componentResourceManager.GetObject("PictureBox.Image");
            PictureBox.Location = new System.Drawing.Point(9, 9);
            PictureBox.Name = "PictureBox";
            PictureBox.Size = new System.Drawing.Size(48, 48);
            PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            PictureBox.TabIndex = 33;
            PictureBox.TabStop = false;
            pbBasics.Location = new System.Drawing.Point(72, 82);
            pbBasics.Name = "pbBasics";
            pbBasics.Size = new System.Drawing.Size(16, 16);
            pbBasics.TabIndex = 65;
            pbBasics.TabStop = false;
            lblrdBasic.ImageAlign = ContentAlignment.MiddleLeft;
            lblrdBasic.Location = new System.Drawing.Point(90, 82);
            lblrdBasic.Name = "lblrdBasic";
            lblrdBasic.Size = new System.Drawing.Size(239, 16);
            lblrdBasic.TabIndex = 64;
            lblrdBasic.Text = Basic.GetString("11");
            lblrdBasic.TextAlign = ContentAlignment.MiddleLeft;
            picGreenDot11.Location = new System.Drawing.Point(72, 65);
            picGreenDot11.Name = "picGreenDot11";
            picGreenDot11.Size = new System.Drawing.Size(16, 16);
            picGreenDot11.TabIndex = 63;
            picGreenDot11.TabStop = false;
            lblrdBimimaticPlus.ImageAlign = ContentAlignment.MiddleLeft;
            lblrdBimimaticPlus.Location = new System.Drawing.Point(90, 65);
            lblrdBimimaticPlus.Name = "lblrdBimimaticPlus";
            lblrdBimimaticPlus.Size = new System.Drawing.Size(239, 16);
            lblrdBimimaticPlus.TabIndex = 62;
            lblrdBimimaticPlus.Text = "CyraNia Bimimatic Plus";
            lblrdBimimaticPlus.TextAlign = ContentAlignment.MiddleLeft;
            picGreenDot10.Location = new System.Drawing.Point(72, 48);
            picGreenDot10.Name = "picGreenDot10";
            picGreenDot10.Size = new System.Drawing.Size(16, 16);
            picGreenDot10.TabIndex = 61;
            picGreenDot10.TabStop = false;
            lblrdBimimatic.ImageAlign = ContentAlignment.MiddleLeft;
            lblrdBimimatic.Location = new System.Drawing.Point(90, 48);
            lblrdBimimatic.Name = "lblrdBimimatic";
            lblrdBimimatic.Size = new System.Drawing.Size(164, 16);
            lblrdBimimatic.TabIndex = 60;
            lblrdBimimatic.Text = "CyraNia Bimimatic";
            lblrdBimimatic.TextAlign = ContentAlignment.MiddleLeft;
            picGreenDot9.Location = new System.Drawing.Point(72, 31);
            picGreenDot9.Name = "picGreenDot9";
            picGreenDot9.Size = new System.Drawing.Size(16, 16);
            picGreenDot9.TabIndex = 59;
            picGreenDot9.TabStop = false;
            lblrdImageVam.ImageAlign = ContentAlignment.MiddleLeft;
            lblrdImageVam.Location = new System.Drawing.Point(90, 31);
            lblrdImageVam.Name = "lblrdImageVam";
            lblrdImageVam.Size = new System.Drawing.Size(164, 16);
            lblrdImageVam.TabIndex = 58;
            lblrdImageVam.Text = "CyraNia Vam";
            lblrdImageVam.TextAlign = ContentAlignment.MiddleLeft;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(348, 150);
            base.Controls.Add(pbBasics);
            base.Controls.Add(lblrdBasic);
            base.Controls.Add(picGreenDot11);
            base.Controls.Add(lblrdBimimaticPlus);
            base.Controls.Add(picGreenDot10);
            base.Controls.Add(lblrdBimimatic);
            base.Controls.Add(picGreenDot9);
            base.Controls.Add(lblrdImageVam);
            base.Controls.Add(lblOS);
            base.Controls.Add(lblArch);
            base.Controls.Add(OKButton);
            base.Controls.Add(LinkLabel);
            base.Controls.Add(llabelProductsPresent);
            base.Controls.Add(lblTitle);
            base.Controls.Add(PictureBox);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "RunTimeRegistrationDialog";
            base.StartPosition = FormStartPosition.CenterScreen;
            Text = "RunTime Registration";
            base.TopMost = true;
            ((ISupportInitialize)PictureBox).EndInit();
            ((ISupportInitialize)pbBasics).EndInit();
            ((ISupportInitialize)picGreenDot11).EndInit();
            ((ISupportInitialize)picGreenDot10).EndInit();
            ((ISupportInitialize)picGreenDot9).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Each PictureBox gets its own Clone, so no two controls share one Bitmap instance.
        /// </summary>
        private void SetradiobuttonsIntoRedImages()
        {
            PictureBox pictureBox = picGreenDot9;
            pictureBox.Image = (bmRedDot.Clone() as Bitmap);
            picGreenDot10.Image = (bmRedDot.Clone() as Bitmap);
            picGreenDot11.Image = (bmRedDot.Clone() as Bitmap);
            pbBasics.Image = (bmRedDot.Clone() as Bitmap);
        }

        /// <summary>
        /// With the defaults, ticks 1 to 9 show 9 down to 1 and leave the index at 9. Tick 10 shows
        /// 0, finds the index equal to _CountdownLength, replaces the text with ErrorMessage24,
        /// enables OK and disposes the timer. The counters then still advance, to -1 and 10.
        /// </summary>
        private void IncrementTabIndex()
        {
            OKButton.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage19") + _MinCount.ToString() + CyraNiaMessageResourcesUtility.GetString("ErrorMessage20");
            if (_CallingActionIndex == _CountdownLength)
            {
                OKButton.Text = CyraNiaMessageResourcesUtility.GetString("ErrorMessage24");
                OKButton.Enabled = true;
                _Timer.Stop();
                _Timer.Enabled = false;
                _Timer.Stop();
                _Timer.Dispose();
                _Timer = null;
            }
            _MinCount--;
            _CallingActionIndex++;
        }

        /// <summary>
        /// Runs only when a licence is present. Each row turns green when LicenseInstance.Products
        /// contains the literal name and red otherwise; pbBasics is decided by the same name as
        /// picGreenDot9.
        /// </summary>
        private void SetProductImages()
        {
            if (LicenseInstance.Products.Contains("CyraNia Vam"))
            {
                picGreenDot9.Image = (bmGreenDot.Clone() as Bitmap);
            }
            else
            {
                picGreenDot9.Image = (bmRedDot.Clone() as Bitmap);
            }
            if (LicenseInstance.Products.Contains("CyraNia Bimimatic"))
            {
                picGreenDot10.Image = (bmGreenDot.Clone() as Bitmap);
            }
            else
            {
                picGreenDot10.Image = (bmRedDot.Clone() as Bitmap);
            }
            if (LicenseInstance.Products.Contains("CyraNia Bimimatic Plus"))
            {
                picGreenDot11.Image = (bmGreenDot.Clone() as Bitmap);
            }
            else
            {
                picGreenDot11.Image = (bmRedDot.Clone() as Bitmap);
            }
            if (LicenseInstance.Products.Contains("CyraNia Vam"))
            {
                pbBasics.Image = (bmGreenDot.Clone() as Bitmap);
            }
            else
            {
                pbBasics.Image = (bmRedDot.Clone() as Bitmap);
            }
        }
    }
}
