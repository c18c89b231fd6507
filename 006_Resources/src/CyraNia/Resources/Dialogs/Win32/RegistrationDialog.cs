/*
 * Shows license registration status in a Windows Forms dialog and starts online activation. The
 * constructor accepts the request only if its assembly's full name matches the calling assembly's
 * full name in one 31-character slice. On Load the dialog loads two arrow bitmaps from embedded
 * resources, creates an ApplicationSecurity if none was assigned, and marks six product rows green
 * or red according to Registration.Products. _okButton subscribes to ActivationCompleted and calls
 * ActivateLicense. On success, the completion handler restarts a Windows service, reports the
 * message and closes the dialog with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Reflection;
using CyraNia.Environment;

namespace CyraNia.Resources.Dialogs.Win32 {
    public class RegistrationDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Templates loaded in RegistrationDialog_Load. The row images are clones of these, so they
        /// must be loaded before UpdateControls runs.
        /// </summary>
        private Bitmap _greenArrow;
        private Bitmap _redArrow;

        private System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.PictureBox _redArrow1;
        private global::System.Windows.Forms.PictureBox _redArrow3;
        private global::System.Windows.Forms.PictureBox _greenArrow4;
        private global::System.Windows.Forms.PictureBox _redArrow4;
        private global::System.Windows.Forms.Label label11;
        private global::System.Windows.Forms.Label label5;
        private global::System.Windows.Forms.Button _okButton;
        private global::System.Windows.Forms.Label label3;
        private global::System.Windows.Forms.Label label4;
        private global::System.Windows.Forms.LinkLabel _ActivateOnlineLink;
        private global::System.Windows.Forms.Label label7;
        private global::System.Windows.Forms.TextBox _KeyTextBox;
        private global::System.Windows.Forms.Button _copyButton;
        private global::System.Windows.Forms.Label label9;
        private global::System.Windows.Forms.Label label6;
        private global::System.Windows.Forms.PictureBox _thumbs;
        private global::System.Windows.Forms.Label label10;
        private global::System.Windows.Forms.Label label12;
        private global::System.Windows.Forms.Label label13;
        private global::System.Windows.Forms.PictureBox _redArrow5;
        private global::System.Windows.Forms.Label label14;
        private global::System.Windows.Forms.PictureBox _redArrow6;
        private global::System.Windows.Forms.Label label15;
        /// <summary>
        /// Set from Registration.RegKey in UpdateControlsWithRegistration. Callers can read it
        /// after the dialog closes.
        /// </summary>
        private string _registrationCode;
        /// <summary>
        /// May be assigned before the dialog is shown. If it is still null at Load, a new instance
        /// bound to this form is created.
        /// </summary>
        private ApplicationSecurity _registration;
        public RegistrationDialog(object Request) 
        {
            // Any failure is rethrown as a new Exception whose message is a fixed prefix plus the
            // inner message. This includes a null Request and a failed assembly check.
            try {
                Assembly tempAssembly = Assembly.GetAssembly(Request.GetType());
                if (!IsValidAssembly(tempAssembly))
                    throw new Exception(u.dx(558311153));
            }
            catch(Exception ex) {
                throw new Exception(u.dx(558311124) + ex.Message);
            }
            // The Load handler is attached before InitializeComponent, but it only runs once the
            // form is shown, after all controls exist.
            this.Load += new System.EventHandler(this.RegistrationDialog_Load);
            InitializeComponent();
        }

        /// <summary>
        /// Looks for the last occurrence of the same marker in both full names and compares the 31
        /// characters that start there. If the marker is missing, LastIndexOf gives -1 and
        /// Substring throws. If fewer than 31 characters follow the marker, Substring also throws.
        /// In both cases the catch returns false.
        /// </summary>
        private bool IsValidAssembly(Assembly a) {
            try {
                string curFullName = a.FullName;
                string callFullName = System.Reflection.Assembly.GetCallingAssembly().FullName;
                
                int first = callFullName.LastIndexOf(u.dx(558311114));
                int second = curFullName.LastIndexOf(u.dx(558311114));

                string a1 = callFullName.Substring(first, 31);
                string a2 = curFullName.Substring(second, 31);
                return a1.Equals(a2);
            }
            catch {
                return false;
            }
        }

        public string RegistrationCode {
            get {
                return _registrationCode;
            }
            set {
                _registrationCode = value;
            }
        }

        public ApplicationSecurity Registration {
            get {
                return _registration;
            }
            set {
                _registration = value;
            }
        }

        /// <summary>
        /// Order matters here. Registration and both bitmaps must exist before UpdateControls,
        /// because the update methods dereference them.
        /// </summary>
        private void RegistrationDialog_Load(object sender, System.EventArgs e) {
            LicenseInstance.RegDialogVisibility = true;
            if (Registration == null) 
                Registration = new ApplicationSecurity(this, null);

            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream(u.dx(558311220));
            _redArrow = new Bitmap(stream);
            stream = assembly.GetManifestResourceStream(u.dx(558311183));
            _greenArrow = new Bitmap(stream);
            // label4 and label3 act as a legend, showing the green and red images beside their
            // text.
            label4.Image = _greenArrow;
            label3.Image = _redArrow;
            UpdateControls();
        }

        /// <summary>
        /// Unsubscribes first, so each ActivateButton_Click subscription is removed after one
        /// completion. Only success sets DialogResult and closes the form. After a failure the
        /// dialog stays open, and the user can try again.
        /// </summary>
        private void RegistrationDialog_ActivationCompleted(object sender, bool succeeded, string message) {
            Registration.ActivationCompleted -= new ApplicationSecurity.ActivationCompletedDelegate(RegistrationDialog_ActivationCompleted);
            if (succeeded) {
                RestartAgent();
                System.Windows.Forms.MessageBox.Show(this, message, u.dx(558310309), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else {
                System.Windows.Forms.MessageBox.Show(this, message, u.dx(558310309), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Invoke runs the update on the thread that owns the form's handle. This needs a created
        /// handle, which exists by the time Load fires.
        /// </summary>
        private void UpdateControls() {
            if (Registration != null) {
                this.Invoke(new Action(UpdateControlsWithRegistration));
            }
            else {
                this.Invoke(new Action(UpdateControlsWithoutRegistration));
            }
        }

        /// <summary>
        /// Stop and start share one 10-second budget. For example, if stopping takes 3000 ms, the
        /// start wait gets 10000 - 3000 = 7000 ms. Every exception is swallowed, so a failed
        /// restart does not block the success message shown afterwards.
        /// </summary>
        private void RestartAgent() {
            try {
                System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(u.dx(558310300));
                try {
                    int timeoutMilliseconds = 10 * 1000;
                    int start = System.Environment.TickCount;

                    TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                    serviceController.Stop();
                    serviceController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, timeout);

                    int startCount = System.Environment.TickCount;
                    timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (startCount - start));
                    serviceController.Start();
                    serviceController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, timeout);

                }
                finally {
                    if (serviceController != null) serviceController.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// Also closes with OK, so a caller cannot tell this button from a successful activation by
        /// DialogResult alone.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e) {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Activation completes through the event rather than a return value, so the result is
        /// handled in RegistrationDialog_ActivationCompleted.
        /// </summary>
        private void ActivateButton_Click(object sender, System.EventArgs e) {
            Registration.ActivationCompleted += new ApplicationSecurity.ActivationCompletedDelegate(RegistrationDialog_ActivationCompleted);
            Registration.ActivateLicense();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) 
                components.Dispose();
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Lays out the form. _okButton starts activation and _copyButton closes the dialog. The
        /// key box is read-only. The arrow picture boxes get no image here; UpdateControls fills
        /// them.
        /// </summary>
        private void InitializeComponent() 
        {
            global::System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDialog));
            this._okButton = new global::System.Windows.Forms.Button();
            this.label11 = new global::System.Windows.Forms.Label();
            this.label3 = new global::System.Windows.Forms.Label();
            this.label4 = new global::System.Windows.Forms.Label();
            this._ActivateOnlineLink = new global::System.Windows.Forms.LinkLabel();
            this.label7 = new global::System.Windows.Forms.Label();
            this._KeyTextBox = new global::System.Windows.Forms.TextBox();
            this._copyButton = new global::System.Windows.Forms.Button();
            this.label9 = new global::System.Windows.Forms.Label();
            this.label6 = new global::System.Windows.Forms.Label();
            this.label5 = new global::System.Windows.Forms.Label();
            this._thumbs = new global::System.Windows.Forms.PictureBox();
            this._redArrow1 = new global::System.Windows.Forms.PictureBox();
            this._redArrow3 = new global::System.Windows.Forms.PictureBox();
            this.label10 = new global::System.Windows.Forms.Label();
            this._greenArrow4 = new global::System.Windows.Forms.PictureBox();
            this.label12 = new global::System.Windows.Forms.Label();
            this._redArrow4 = new global::System.Windows.Forms.PictureBox();
            this.label13 = new global::System.Windows.Forms.Label();
            this._redArrow5 = new global::System.Windows.Forms.PictureBox();
            this.label14 = new global::System.Windows.Forms.Label();
            this._redArrow6 = new global::System.Windows.Forms.PictureBox();
            this.label15 = new global::System.Windows.Forms.Label();
            ((global::System.ComponentModel.ISupportInitialize)(this._thumbs)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow3)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._greenArrow4)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow4)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow5)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow6)).BeginInit();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.Location = new global::System.Drawing.Point(216, 204);
            this._okButton.Name = u.dx(558310282);
            this._okButton.Size = new global::System.Drawing.Size(67, 23);
            this._okButton.TabIndex = 49;
            this._okButton.Text = u.dx(558310244);
            this._okButton.Click += new System.EventHandler(this.ActivateButton_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label11.Location = new global::System.Drawing.Point(90, 30);
            this.label11.Name = u.dx(558310729);
            this.label11.Size = new global::System.Drawing.Size(168, 13);
            this.label11.TabIndex = 44;
            this.label11.Text = u.dx(558310712);
            this.label11.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this.label3.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Location = new global::System.Drawing.Point(120, 137);
            this.label3.Name = u.dx(558310582);
            this.label3.Size = new global::System.Drawing.Size(105, 16);
            this.label3.TabIndex = 43;
            this.label3.Text = u.dx(558310572);
            this.label3.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this.label4.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Location = new global::System.Drawing.Point(22, 137);
            this.label4.Name = u.dx(558310553);
            this.label4.Size = new global::System.Drawing.Size(92, 16);
            this.label4.TabIndex = 42;
            this.label4.Text = u.dx(558310517);
            this.label4.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ActivateOnlineLink
            // 
            this._ActivateOnlineLink.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this._ActivateOnlineLink.AutoSize = true;
            this._ActivateOnlineLink.Location = new global::System.Drawing.Point(130, 210);
            this._ActivateOnlineLink.Name = u.dx(558310229);
            this._ActivateOnlineLink.Size = new global::System.Drawing.Size(36, 13);
            this._ActivateOnlineLink.TabIndex = 37;
            this._ActivateOnlineLink.TabStop = true;
            this._ActivateOnlineLink.Text = u.dx(558310234);
            // 
            // label7
            // 
            this.label7.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this.label7.AutoSize = true;
            this.label7.Location = new global::System.Drawing.Point(17, 160);
            this.label7.Name = u.dx(558310217);
            this.label7.Size = new global::System.Drawing.Size(320, 13);
            this.label7.TabIndex = 41;
            this.label7.Text = u.dx(558310204);
            // 
            // _KeyTextBox
            // 
            this._KeyTextBox.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this._KeyTextBox.BackColor = global::System.Drawing.SystemColors.Window;
            this._KeyTextBox.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this._KeyTextBox.Location = new global::System.Drawing.Point(57, 178);
            this._KeyTextBox.Name = u.dx(558309604);
            this._KeyTextBox.ReadOnly = true;
            this._KeyTextBox.Size = new global::System.Drawing.Size(280, 20);
            this._KeyTextBox.TabIndex = 40;
            this._KeyTextBox.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _copyButton
            // 
            this._copyButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this._copyButton.Location = new global::System.Drawing.Point(289, 204);
            this._copyButton.Name = u.dx(558311003);
            this._copyButton.Size = new global::System.Drawing.Size(67, 23);
            this._copyButton.TabIndex = 39;
            this._copyButton.Text = u.dx(558309591);
            this._copyButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // label9
            // 
            this.label9.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this.label9.AutoSize = true;
            this.label9.Location = new global::System.Drawing.Point(23, 181);
            this.label9.Name = u.dx(558309595);
            this.label9.Size = new global::System.Drawing.Size(35, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = u.dx(558309582);
            // 
            // label6
            // 
            this.label6.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this.label6.AutoSize = true;
            this.label6.Location = new global::System.Drawing.Point(17, 210);
            this.label6.Name = u.dx(558310914);
            this.label6.Size = new global::System.Drawing.Size(105, 13);
            this.label6.TabIndex = 36;
            this.label6.Text = u.dx(558311409);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new global::System.Drawing.Point(66, 12);
            this.label5.Name = u.dx(558309554);
            this.label5.Size = new global::System.Drawing.Size(157, 13);
            this.label5.TabIndex = 35;
            this.label5.Text = u.dx(558309539);
            // 
            // _thumbs
            // 
            this._thumbs.Image = ((global::System.Drawing.Image)(resources.GetObject(u.dx(558311354))));
            this._thumbs.Location = new global::System.Drawing.Point(12, 12);
            this._thumbs.Name = u.dx(558311327);
            this._thumbs.Size = new global::System.Drawing.Size(48, 48);
            this._thumbs.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._thumbs.TabIndex = 34;
            this._thumbs.TabStop = false;
            // 
            // _redArrow1
            // 
            this._redArrow1.Location = new global::System.Drawing.Point(72, 30);
            this._redArrow1.Name = u.dx(558310745);
            this._redArrow1.Size = new global::System.Drawing.Size(16, 16);
            this._redArrow1.TabIndex = 51;
            this._redArrow1.TabStop = false;
            // 
            // _redArrow3
            // 
            this._redArrow3.Location = new global::System.Drawing.Point(72, 81);
            this._redArrow3.Name = u.dx(558310807);
            this._redArrow3.Size = new global::System.Drawing.Size(16, 16);
            this._redArrow3.TabIndex = 53;
            this._redArrow3.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label10.Location = new global::System.Drawing.Point(90, 81);
            this.label10.Name = u.dx(558310791);
            this.label10.Size = new global::System.Drawing.Size(187, 13);
            this.label10.TabIndex = 52;
            this.label10.Text = u.dx(558310774);
            this.label10.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _greenArrow4
            // 
            this._greenArrow4.Location = new global::System.Drawing.Point(72, 98);
            this._greenArrow4.Name = u.dx(558310410);
            this._greenArrow4.Size = new global::System.Drawing.Size(16, 16);
            this._greenArrow4.TabIndex = 55;
            this._greenArrow4.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label12.Location = new global::System.Drawing.Point(90, 98);
            this.label12.Name = u.dx(558310880);
            this.label12.Size = new global::System.Drawing.Size(253, 13);
            this.label12.TabIndex = 54;
            this.label12.Text = u.dx(558310873);
            this.label12.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _redArrow4
            // 
            this._redArrow4.Location = new global::System.Drawing.Point(72, 115);
            this._redArrow4.Name = u.dx(558310506);
            this._redArrow4.Size = new global::System.Drawing.Size(16, 16);
            this._redArrow4.TabIndex = 57;
            this._redArrow4.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label13.Location = new global::System.Drawing.Point(90, 115);
            this.label13.Name = u.dx(558310470);
            this.label13.Size = new global::System.Drawing.Size(255, 13);
            this.label13.TabIndex = 56;
            this.label13.Text = u.dx(558310461);
            this.label13.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _redArrow5
            // 
            this._redArrow5.Location = new global::System.Drawing.Point(72, 47);
            this._redArrow5.Name = u.dx(558310656);
            this._redArrow5.Size = new global::System.Drawing.Size(16, 16);
            this._redArrow5.TabIndex = 59;
            this._redArrow5.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label14.Location = new global::System.Drawing.Point(90, 47);
            this.label14.Name = u.dx(558310137);
            this.label14.Size = new global::System.Drawing.Size(235, 13);
            this.label14.TabIndex = 58;
            this.label14.Text = u.dx(558310097);
            this.label14.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _redArrow6
            // 
            this._redArrow6.Location = new global::System.Drawing.Point(72, 64);
            this._redArrow6.Name = u.dx(558310061);
            this._redArrow6.Size = new global::System.Drawing.Size(16, 16);
            this._redArrow6.TabIndex = 61;
            this._redArrow6.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.label15.Location = new global::System.Drawing.Point(90, 64);
            this.label15.Name = u.dx(558310043);
            this.label15.Size = new global::System.Drawing.Size(228, 13);
            this.label15.TabIndex = 60;
            this.label15.Text = u.dx(558310000);
            this.label15.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RegistrationDialog
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(364, 233);
            this.Controls.Add(this._redArrow6);
            this.Controls.Add(this.label15);
            this.Controls.Add(this._redArrow5);
            this.Controls.Add(this.label14);
            this.Controls.Add(this._redArrow4);
            this.Controls.Add(this.label13);
            this.Controls.Add(this._greenArrow4);
            this.Controls.Add(this.label12);
            this.Controls.Add(this._redArrow3);
            this.Controls.Add(this.label10);
            this.Controls.Add(this._redArrow1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._ActivateOnlineLink);
            this.Controls.Add(this.label7);
            this.Controls.Add(this._KeyTextBox);
            this.Controls.Add(this._copyButton);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this._thumbs);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject(u.dx(558311306))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = u.dx(558309516);
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = u.dx(558309922);
            this.TopMost = true;
            ((global::System.ComponentModel.ISupportInitialize)(this._thumbs)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._greenArrow4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow5)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._redArrow6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        private void UpdateControlsWithRegistration() {
            // Each row is green when Array.IndexOf finds its product name in Registration.Products
            // and red otherwise. Array.IndexOf throws if Products is null.
            _KeyTextBox.Text = Registration.RegKey.ToString();
            if (Array.IndexOf(Registration.Products, u.dx(558309890)) != -1)
                _redArrow1.Image = _greenArrow.Clone() as Bitmap;
            else
                _redArrow1.Image = _redArrow.Clone() as Bitmap;

            if (Array.IndexOf(Registration.Products, u.dx(558310391)) != -1)
                _redArrow5.Image = _greenArrow.Clone() as Bitmap;
            else
                _redArrow5.Image = _redArrow.Clone() as Bitmap;

            if (Array.IndexOf(Registration.Products, u.dx(558310369)) != -1)
                _redArrow6.Image = _greenArrow.Clone() as Bitmap;
            else
                _redArrow6.Image = _redArrow.Clone() as Bitmap;

            if (Array.IndexOf(Registration.Products, u.dx(558310352)) != -1)
                _redArrow3.Image = _greenArrow.Clone() as Bitmap;
            else
                _redArrow3.Image = _redArrow.Clone() as Bitmap;

            if (Array.IndexOf(Registration.Products, u.dx(558310341)) != -1)
                _greenArrow4.Image = _greenArrow.Clone() as Bitmap;
            else
                _greenArrow4.Image = _redArrow.Clone() as Bitmap;

            if (Array.IndexOf(Registration.Products, u.dx(558310324)) != -1)
                _redArrow4.Image = _greenArrow.Clone() as Bitmap;
            else
                _redArrow4.Image = _redArrow.Clone() as Bitmap;

            RegistrationCode = Registration.RegKey.ToString();
            // The activation button is enabled here, once a registration key has been displayed.
            _okButton.Enabled = true;
        }

        private void UpdateControlsWithoutRegistration() {
            // Marks every product row red, because no product list is available to check.
            _redArrow1.Image = _redArrow.Clone() as Bitmap;
            _redArrow5.Image = _redArrow.Clone() as Bitmap;
            _redArrow6.Image = _redArrow.Clone() as Bitmap;
            _redArrow3.Image = _redArrow.Clone() as Bitmap;
            _greenArrow4.Image = _redArrow.Clone() as Bitmap;
            _redArrow4.Image = _redArrow.Clone() as Bitmap;
        }

    }

}
