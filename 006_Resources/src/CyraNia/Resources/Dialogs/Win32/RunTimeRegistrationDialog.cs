/*
 * Shows a modal, topmost window that marks each of six products as licensed or unlicensed, and
 * keeps the user on screen through a short countdown before OK can be used. The constructor
 * compares the requesting object's assembly name with the calling assembly's and throws if they
 * differ. It then wires the Load and FormClosing handlers and builds the controls. On Load, two
 * status bitmaps are read from embedded resources, the product icons are set from Registration,
 * and a one-second timer starts. CountdownTick and the FormClosing handler share elapsedSeconds
 * and waitSeconds, so closing stays blocked until the count reaches the limit.
 */
namespace CyraNia.Resources.Dialogs.Win32 {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using CyraNia.Resources;
    using CyraNia.Environment;

    public class RunTimeRegistrationDialog : Form {
        /// <summary>
        /// Created in StartCountdown, then disposed and set to null by CountdownTick when the wait
        /// ends.
        /// </summary>
        private Timer countdownTimer;
        /// <summary>
        /// Counts the ticks handled so far; FormClosing cancels while it is below waitSeconds.
        /// </summary>
        private int elapsedSeconds;
        /// <summary>
        /// Seconds shown on the OK button; it is decremented after each tick's text is written, so
        /// it ends at -1.
        /// </summary>
        private int remainingSeconds = 9;
        /// <summary>
        /// The close guard and the final-tick check both compare elapsedSeconds against this value.
        /// </summary>
        private int waitSeconds = 9;
        private Bitmap licensedImage;
        private Bitmap unlicensedImage;
        private IContainer components;
        internal Label unlicensedLegendLabel;
        internal Label licensedLegendLabel;
        internal Button okButton;
        internal LinkLabel infoLinkLabel;
        internal Label infoLabel;
        internal Label titleLabel;
        internal PictureBox logoPictureBox;
        private PictureBox product6PictureBox;
        private Label product6Label;
        private PictureBox product5PictureBox;
        private Label product5Label;
        private PictureBox product4PictureBox;
        private Label product4Label;
        private PictureBox product1PictureBox;
        private Label product1Label;
        private PictureBox product2PictureBox;
        private Label product2Label;
        private PictureBox product3PictureBox;
        private Label product3Label;
        /// <summary>
        /// Must be assigned before Load for its products to be shown; when null, every product
        /// shows as unlicensed.
        /// </summary>
        private ApplicationSecurity registration;

        public RunTimeRegistrationDialog(Object Request) {
            try {
                // Gets the assembly that contains the specified class
                Assembly captureAssembly = Assembly.GetAssembly(Request.GetType());
                if (!this.VerifyName(captureAssembly)) {
                    throw new System.Exception(u.dx(558311153));
                }
            } catch (System.Exception exception) {
                // This also catches the mismatch thrown just above, so that message reaches the
                // caller behind the same prefix; a null Request arrives here as a
                // NullReferenceException.
                throw new System.Exception(u.dx(558311124) + exception.Message);
            }
            // Registered before InitializeComponent but run only at Load, by which time the labels
            // and picture boxes it uses exist.
            base.Load += delegate (object sender, System.EventArgs e) {
                LicenseInstance.RegDialogVisibility = true;
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(u.dx(558311220));
                this.unlicensedImage = new Bitmap(manifestResourceStream);
                manifestResourceStream = executingAssembly.GetManifestResourceStream(u.dx(558311183));
                this.licensedImage = new Bitmap(manifestResourceStream);
                this.licensedLegendLabel.Image = this.licensedImage;
                this.unlicensedLegendLabel.Image = this.unlicensedImage;
                this.ShowProductStatus();
                this.StartCountdown();
            };
            base.FormClosing += new FormClosingEventHandler(this.RunTimeRegistrationDialog_FormClosing);
            this.InitializeComponent();
        }

        /// <summary>
        /// Takes the 31 characters starting at the last occurrence of a marker string in each full
        /// name and compares them exactly. If the marker is missing (index -1) or fewer than 31
        /// characters follow it, Substring throws and the result is false.
        /// </summary>
        private bool VerifyName(Assembly requestAssembly) {
            try {
                string requestName = requestAssembly.FullName;
                string callingName = Assembly.GetCallingAssembly().FullName;
                int callingIndex = callingName.LastIndexOf(u.dx(558311114));
                int requestIndex = requestName.LastIndexOf(u.dx(558311114));
                string callingToken = callingName.Substring(callingIndex, 0x1f);
                string requestToken = requestName.Substring(requestIndex, 0x1f);
                return callingToken.Equals(requestToken);
            } catch {
                return false;
            }
        }

        public ApplicationSecurity Registration {
            get {
                return this.registration;
            }
            set {
                this.registration = value;
            }
        }

        /// <summary>
        /// elapsedSeconds reaches 9 after the ninth tick, so closing is allowed from then on.
        /// </summary>
        private void RunTimeRegistrationDialog_FormClosing(object sender, FormClosingEventArgs e) {
            if (this.elapsedSeconds < this.waitSeconds) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs through Invoke, and each picture box gets its own clone of the shared bitmap.
        /// </summary>
        private void ShowProductStatus() {
            if (this.Registration != null) {
                this.Invoke(new Action(this.ShowRegisteredProducts));
            } else {
                this.Invoke(new Action(delegate {
                    this.product1PictureBox.Image = this.unlicensedImage.Clone() as Image;
                    this.product2PictureBox.Image = this.unlicensedImage.Clone() as Image;
                    this.product3PictureBox.Image = this.unlicensedImage.Clone() as Image;
                    this.product4PictureBox.Image = this.unlicensedImage.Clone() as Image;
                    this.product5PictureBox.Image = this.unlicensedImage.Clone() as Image;
                    this.product6PictureBox.Image = this.unlicensedImage.Clone() as Image;
                }));
            }
        }

        /// <summary>
        /// Worked example: with remainingSeconds at 9, the button first reads 10. The ticks, at
        /// 0x3e8 = 1000 ms apart, then show 9, 8 … 0.
        /// </summary>
        private void StartCountdown() {
            int displaySeconds = this.remainingSeconds + 1;
            this.okButton.Text = u.dx(558310597) + displaySeconds.ToString() + u.dx(558310605);
            this.countdownTimer = new Timer();
            this.countdownTimer.Tick += new EventHandler(delegate (object sender, EventArgs e) {
                this.Invoke(new Action(this.CountdownTick));
            });
            this.countdownTimer.Interval = 0x3e8;
            this.countdownTimer.Enabled = true;
            this.countdownTimer.Start();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled, and clicking it only sets DialogResult to OK, which closes the modal
        /// form once FormClosing allows it. The product rows sit 17 px apart, from y 0x1f to y
        /// 0x74.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager manager = new ComponentResourceManager(typeof (RunTimeRegistrationDialog));
            this.unlicensedLegendLabel = new Label();
            this.licensedLegendLabel = new Label();
            this.okButton = new Button();
            this.infoLinkLabel = new LinkLabel();
            this.infoLabel = new Label();
            this.titleLabel = new Label();
            this.logoPictureBox = new PictureBox();
            this.product6PictureBox = new PictureBox();
            this.product6Label = new Label();
            this.product5PictureBox = new PictureBox();
            this.product5Label = new Label();
            this.product4PictureBox = new PictureBox();
            this.product4Label = new Label();
            this.product1PictureBox = new PictureBox();
            this.product1Label = new Label();
            this.product2PictureBox = new PictureBox();
            this.product2Label = new Label();
            this.product3PictureBox = new PictureBox();
            this.product3Label = new Label();
            ((ISupportInitialize)this.logoPictureBox).BeginInit();
            ((ISupportInitialize)this.product6PictureBox).BeginInit();
            ((ISupportInitialize)this.product5PictureBox).BeginInit();
            ((ISupportInitialize)this.product4PictureBox).BeginInit();
            ((ISupportInitialize)this.product1PictureBox).BeginInit();
            ((ISupportInitialize)this.product2PictureBox).BeginInit();
            ((ISupportInitialize)this.product3PictureBox).BeginInit();
            base.SuspendLayout();
            this.unlicensedLegendLabel.Anchor = AnchorStyles.Bottom;
            this.unlicensedLegendLabel.ImageAlign = ContentAlignment.MiddleLeft;
            this.unlicensedLegendLabel.Location = new Point(0x75, 0x8e);
            this.unlicensedLegendLabel.Name = u.dx(558310582);
            this.unlicensedLegendLabel.Size = new Size(0x69, 0x10);
            this.unlicensedLegendLabel.TabIndex = 0x27;
            this.unlicensedLegendLabel.Text = u.dx(558310572);
            this.unlicensedLegendLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.licensedLegendLabel.Anchor = AnchorStyles.Bottom;
            this.licensedLegendLabel.ImageAlign = ContentAlignment.MiddleLeft;
            this.licensedLegendLabel.Location = new Point(0x13, 0x8e);
            this.licensedLegendLabel.Name = u.dx(558310553);
            this.licensedLegendLabel.Size = new Size(0x5c, 0x10);
            this.licensedLegendLabel.TabIndex = 0x26;
            this.licensedLegendLabel.Text = u.dx(558310517);
            this.licensedLegendLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.okButton.Anchor = AnchorStyles.Bottom;
            this.okButton.Enabled = false;
            this.okButton.Location = new Point(0x119, 0xa1);
            this.okButton.Name = u.dx(558311003);
            this.okButton.Size = new Size(0x43, 0x17);
            this.okButton.TabIndex = 0x25;
            this.okButton.Text = u.dx(558310500);
            this.okButton.Click += new EventHandler(delegate (object sender, EventArgs e) {
                base.DialogResult = DialogResult.OK;
            });
            this.infoLinkLabel.Anchor = AnchorStyles.Bottom;
            this.infoLinkLabel.AutoSize = true;
            this.infoLinkLabel.Location = new Point(0x81, 0xa6);
            this.infoLinkLabel.Name = u.dx(558310962);
            this.infoLinkLabel.Size = new Size(0x8b, 13);
            this.infoLinkLabel.TabIndex = 0x24;
            this.infoLinkLabel.TabStop = true;
            this.infoLinkLabel.Text = u.dx(558310957);
            this.infoLabel.Anchor = AnchorStyles.Bottom;
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new Point(0x13, 0xa7);
            this.infoLabel.Name = u.dx(558310914);
            this.infoLabel.Size = new Size(0x69, 13);
            this.infoLabel.TabIndex = 0x23;
            this.infoLabel.Text = u.dx(558311409);
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new Point(0x3f, 9);
            this.titleLabel.Name = u.dx(558311381);
            this.titleLabel.Size = new Size(0x97, 13);
            this.titleLabel.TabIndex = 0x22;
            this.titleLabel.Text = u.dx(558311384);
            this.logoPictureBox.Image = (Image)manager.GetObject(u.dx(558311354));
            this.logoPictureBox.Location = new Point(9, 9);
            this.logoPictureBox.Name = u.dx(558311327);
            this.logoPictureBox.Size = new Size(0x30, 0x30);
            this.logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.logoPictureBox.TabIndex = 0x21;
            this.logoPictureBox.TabStop = false;
            this.product6PictureBox.Location = new Point(0x48, 0x74);
            this.product6PictureBox.Name = u.dx(558310506);
            this.product6PictureBox.Size = new Size(0x10, 0x10);
            this.product6PictureBox.TabIndex = 0x41;
            this.product6PictureBox.TabStop = false;
            this.product6Label.ImageAlign = ContentAlignment.MiddleLeft;
            this.product6Label.Location = new Point(90, 0x74);
            this.product6Label.Name = u.dx(558310470);
            this.product6Label.Size = new Size(260, 0x10);
            this.product6Label.TabIndex = 0x40;
            this.product6Label.Text = u.dx(558310461);
            this.product6Label.TextAlign = ContentAlignment.MiddleLeft;
            this.product5PictureBox.Location = new Point(0x48, 0x63);
            this.product5PictureBox.Name = u.dx(558310410);
            this.product5PictureBox.Size = new Size(0x10, 0x10);
            this.product5PictureBox.TabIndex = 0x3f;
            this.product5PictureBox.TabStop = false;
            this.product5Label.ImageAlign = ContentAlignment.MiddleLeft;
            this.product5Label.Location = new Point(90, 0x63);
            this.product5Label.Name = u.dx(558310880);
            this.product5Label.Size = new Size(260, 0x10);
            this.product5Label.TabIndex = 0x3e;
            this.product5Label.Text = u.dx(558310873);
            this.product5Label.TextAlign = ContentAlignment.MiddleLeft;
            this.product4PictureBox.Location = new Point(0x48, 0x52);
            this.product4PictureBox.Name = u.dx(558310807);
            this.product4PictureBox.Size = new Size(0x10, 0x10);
            this.product4PictureBox.TabIndex = 0x3d;
            this.product4PictureBox.TabStop = false;
            this.product4Label.ImageAlign = ContentAlignment.MiddleLeft;
            this.product4Label.Location = new Point(90, 0x52);
            this.product4Label.Name = u.dx(558310791);
            this.product4Label.Size = new Size(0xc6, 0x10);
            this.product4Label.TabIndex = 60;
            this.product4Label.Text = u.dx(558310774);
            this.product4Label.TextAlign = ContentAlignment.MiddleLeft;
            this.product1PictureBox.Location = new Point(0x48, 0x1f);
            this.product1PictureBox.Name = u.dx(558310745);
            this.product1PictureBox.Size = new Size(0x10, 0x10);
            this.product1PictureBox.TabIndex = 0x3b;
            this.product1PictureBox.TabStop = false;
            this.product1Label.ImageAlign = ContentAlignment.MiddleLeft;
            this.product1Label.Location = new Point(90, 0x1f);
            this.product1Label.Name = u.dx(558310729);
            this.product1Label.Size = new Size(0xc6, 0x10);
            this.product1Label.TabIndex = 0x3a;
            this.product1Label.Text = u.dx(558310712);
            this.product1Label.TextAlign = ContentAlignment.MiddleLeft;
            this.product2PictureBox.Location = new Point(0x48, 0x30);
            this.product2PictureBox.Name = u.dx(558310656);
            this.product2PictureBox.Size = new Size(0x10, 0x10);
            this.product2PictureBox.TabIndex = 0x43;
            this.product2PictureBox.TabStop = false;
            this.product2Label.ImageAlign = ContentAlignment.MiddleLeft;
            this.product2Label.Location = new Point(90, 0x30);
            this.product2Label.Name = u.dx(558310137);
            this.product2Label.Size = new Size(0x102, 0x10);
            this.product2Label.TabIndex = 0x42;
            this.product2Label.Text = u.dx(558310097);
            this.product2Label.TextAlign = ContentAlignment.MiddleLeft;
            this.product3PictureBox.Location = new Point(0x48, 0x41);
            this.product3PictureBox.Name = u.dx(558310061);
            this.product3PictureBox.Size = new Size(0x10, 0x10);
            this.product3PictureBox.TabIndex = 0x45;
            this.product3PictureBox.TabStop = false;
            this.product3Label.ImageAlign = ContentAlignment.MiddleLeft;
            this.product3Label.Location = new Point(90, 0x41);
            this.product3Label.Name = u.dx(558310043);
            this.product3Label.Size = new Size(0x102, 0x10);
            this.product3Label.TabIndex = 0x44;
            this.product3Label.Text = u.dx(558310000);
            this.product3Label.TextAlign = ContentAlignment.MiddleLeft;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x16c, 0xbc);
            base.Controls.Add(this.product3PictureBox);
            base.Controls.Add(this.product3Label);
            base.Controls.Add(this.product2PictureBox);
            base.Controls.Add(this.product2Label);
            base.Controls.Add(this.product6PictureBox);
            base.Controls.Add(this.product6Label);
            base.Controls.Add(this.product5PictureBox);
            base.Controls.Add(this.product5Label);
            base.Controls.Add(this.product4PictureBox);
            base.Controls.Add(this.product4Label);
            base.Controls.Add(this.product1PictureBox);
            base.Controls.Add(this.product1Label);
            base.Controls.Add(this.unlicensedLegendLabel);
            base.Controls.Add(this.licensedLegendLabel);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.infoLinkLabel);
            base.Controls.Add(this.infoLabel);
            base.Controls.Add(this.titleLabel);
            base.Controls.Add(this.logoPictureBox);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon)manager.GetObject(u.dx(558311306));
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = u.dx(558309954);
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = u.dx(558309922);
            base.TopMost = true;
            ((ISupportInitialize)this.logoPictureBox).EndInit();
            ((ISupportInitialize)this.product6PictureBox).EndInit();
            ((ISupportInitialize)this.product5PictureBox).EndInit();
            ((ISupportInitialize)this.product4PictureBox).EndInit();
            ((ISupportInitialize)this.product1PictureBox).EndInit();
            ((ISupportInitialize)this.product2PictureBox).EndInit();
            ((ISupportInitialize)this.product3PictureBox).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// On the tenth tick, which shows 0 and has elapsedSeconds equal to waitSeconds, the text
        /// is replaced, OK is enabled and the timer is stopped, disposed and cleared. The counters
        /// still advance, but no further ticks arrive.
        /// </summary>
        private void CountdownTick() {
            this.okButton.Text = u.dx(558310597) + this.remainingSeconds.ToString() + u.dx(558310605);
            if (this.elapsedSeconds == this.waitSeconds) {
                this.okButton.Text = u.dx(558310987);
                this.okButton.Enabled = true;
                this.countdownTimer.Stop();
                this.countdownTimer.Enabled = false;
                this.countdownTimer.Stop();
                this.countdownTimer.Dispose();
                this.countdownTimer = null;
            }
            this.remainingSeconds--;
            this.elapsedSeconds++;
        }

        /// <summary>
        /// An icon shows as licensed only if its fixed name is in Registration.Products by exact,
        /// case-sensitive match; a null Products makes Array.IndexOf throw.
        /// </summary>
        private void ShowRegisteredProducts() {
            if (Array.IndexOf<string>(this.Registration.Products, u.dx(558309890)) != -1) {
                this.product1PictureBox.Image = this.licensedImage.Clone() as Image;
            } else {
                this.product1PictureBox.Image = this.unlicensedImage.Clone() as Image;
            }
            if (Array.IndexOf<string>(this.Registration.Products, u.dx(558310391)) != -1) {
                this.product2PictureBox.Image = this.licensedImage.Clone() as Image;
            } else {
                this.product2PictureBox.Image = this.unlicensedImage.Clone() as Image;
            }
            if (Array.IndexOf<string>(this.Registration.Products, u.dx(558310369)) != -1) {
                this.product3PictureBox.Image = this.licensedImage.Clone() as Image;
            } else {
                this.product3PictureBox.Image = this.unlicensedImage.Clone() as Image;
            }
            if (Array.IndexOf<string>(this.Registration.Products, u.dx(558310352)) != -1) {
                this.product4PictureBox.Image = this.licensedImage.Clone() as Image;
            } else {
                this.product4PictureBox.Image = this.unlicensedImage.Clone() as Image;
            }
            if (Array.IndexOf<string>(this.Registration.Products, u.dx(558310341)) != -1) {
                this.product5PictureBox.Image = this.licensedImage.Clone() as Image;
            } else {
                this.product5PictureBox.Image = this.unlicensedImage.Clone() as Image;
            }
            if (Array.IndexOf<string>(this.Registration.Products, u.dx(558310324)) != -1) {
                this.product6PictureBox.Image = this.licensedImage.Clone() as Image;
            } else {
                this.product6PictureBox.Image = this.unlicensedImage.Clone() as Image;
            }
        }
    }
}
