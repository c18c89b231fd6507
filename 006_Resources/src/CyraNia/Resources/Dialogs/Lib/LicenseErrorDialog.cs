/*
 * Shows a fixed-size, centred license error dialog that tells the user the application could not
 * start and why. The constructor first runs IsAllowed, which compares the public key token of the
 * Request object's assembly with that of the assembly that called IsAllowed, here the dialog's
 * own. If they differ, or the check fails, construction ends with an exception prefixed
 * "NETIMGLIS-0003: ". When the form loads, it sets LicenseInstance.ExDialogVisibility and copies
 * ErrorDescription into lblError, so the description must be set before the dialog is shown. The
 * Close button sets DialogResult to OK, which ends a modal ShowDialog call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyraNia.Environment.Dialogs.Win32
{
    /// <summary>
    /// License error dialog.
    /// </summary>
    public class LicenseErrorDialog : System.Windows.Forms.Form
    {
        private IContainer components;
        internal Label lblError;
        internal Label Label1;
        internal Button Button1;
        internal LinkLabel lnkLicensingPage;
        internal Label Label2;
        internal Label Label3;
        internal PictureBox pcLogo;        

        /// <summary>
        /// License error instance.
        /// </summary>
        /// <param name="Request">Request object.</param>
        public LicenseErrorDialog(object Request)
        {
            // Checking requested dialog is from this namespace
            try
            {
                // Retrieve calling assembly
                System.Reflection.Assembly lcCallingAssembly = System.Reflection.Assembly.GetAssembly(Request.GetType());
                
                // Match assemblies
                if(!IsAllowed(lcCallingAssembly))
                {
                    // The throw happens inside the try, so the catch below wraps it and callers
                    // see "NETIMGLIS-0003: Unauthorized object request attempt !". A null Request
                    // also ends there, with the null reference message instead.
                    throw new Exception("Unauthorized object request attempt !");
                }
            }
            catch (Exception ex)
            {
                // Aborting whole objects properties because invalid assemblies will occur error when 
                // object is called creating new instances.
                throw new Exception("NETIMGLIS-0003: " + ex.Message);
            }

            // Client for call
            Load += delegate
            {
                // Load runs on first show, after InitializeComponent has created lblError, so the
                // constructor can register it before the controls exist.
                LicenseInstance.ExDialogVisibility = true;
                
                // Apply error description
                this.lblError.Text = ErrorDescription;
            };

            // Constructor
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the dialog resources
        /// </summary>
        /// <param name="disposing">Whether managed resources are disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }        

        /// <summary>
        /// Initialize dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseErrorDialog));
            this.lblError = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Button1 = new System.Windows.Forms.Button();
            this.lnkLicensingPage = new System.Windows.Forms.LinkLabel();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.pcLogo = new System.Windows.Forms.PictureBox();            
            ((System.ComponentModel.ISupportInitialize)(this.pcLogo)).BeginInit();
            this.SuspendLayout();
            this.lblError.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblError.Location = new System.Drawing.Point(6, 55);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(336, 66);
            this.lblError.TabIndex = 57;
            this.Label1.AutoSize = true;
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new System.Drawing.Point(65, 39);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(131, 13);
            this.Label1.TabIndex = 56;
            this.Label1.Text = "Error description details:";
            this.Button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Button1.Location = new System.Drawing.Point(273, 124);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(67, 23);
            this.Button1.TabIndex = 55;
            this.Button1.Text = "&Close";
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.lnkLicensingPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lnkLicensingPage.AutoSize = true;
            this.lnkLicensingPage.Location = new System.Drawing.Point(121, 129);
            this.lnkLicensingPage.Name = "lnkLicensingPage";
            this.lnkLicensingPage.Size = new System.Drawing.Size(139, 13);
            this.lnkLicensingPage.TabIndex = 54;
            this.lnkLicensingPage.TabStop = true;
            this.lnkLicensingPage.Text = "http://www.syderia.com/purchase";
            this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(11, 130);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(105, 13);
            this.Label2.TabIndex = 53;
            this.Label2.Text = "Purchase a license:";
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(63, 4);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(151, 13);
            this.Label3.TabIndex = 52;
            this.Label3.Text = "The application could not start.";
            this.pcLogo.Image = ((System.Drawing.Image)(resources.GetObject("pcLogo.Image")));
            this.pcLogo.Location = new System.Drawing.Point(9, 4);
            this.pcLogo.Name = "pcLogo";
            this.pcLogo.Size = new System.Drawing.Size(48, 48);            
            this.pcLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcLogo.TabIndex = 51;
            this.pcLogo.TabStop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 151);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.lnkLicensingPage);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.pcLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicensingError";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Invalid license key !";            
            ((System.ComponentModel.ISupportInitialize)(this.pcLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Check whether requested object into assembly property is from this namespace.
        /// </summary>
        /// <param name="CallingAssembly">Calling assembly</param>
        /// <returns>Boolean value means Allowed or not</returns>
        private bool IsAllowed(System.Reflection.Assembly CallingAssembly)
        {
            string lcCallerPublicKey;
            string lcPublicKey;

            // Each token section is 31 characters: the 15 of "PublicKeyToken=" plus 16 hex digits.
            // An unsigned assembly ends in "PublicKeyToken=null", only 19 characters, so Substring
            // throws and the catch returns false. A name with no token gives LastIndexOf -1, which
            // also throws and returns false.
            try
            {
                // Public key for requested assembly that we based on this namespace
                lcCallerPublicKey = System.Reflection.Assembly.GetCallingAssembly().FullName;

                // Retrieve streamed assembly file
                lcPublicKey = CallingAssembly.FullName;

                // Retrieve last index of the public key token
                int CallerLenghtDeduction = lcCallerPublicKey.LastIndexOf("PublicKeyToken=");

                // Retrieve last index of the public key token
                int InputLenghtDeduction = lcPublicKey.LastIndexOf("PublicKeyToken=");

                // Get substring of signature section of caller assembly
                string Caller = lcCallerPublicKey.Substring(CallerLenghtDeduction, 31);

                // Get substring of signature section of requested assembly
                string Incoming = lcPublicKey.Substring(InputLenghtDeduction, 31);

                // Do match
                return Caller.Equals(Incoming);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        public string ErrorDescription
        {
            // Read only once, in the Load handler, so setting it after the dialog is shown does
            // not update lblError.
            get { return m_ErrorDescription; }
            set { m_ErrorDescription = value; }
        }
        private string m_ErrorDescription;

        /// <summary>
        /// Close button event.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            // Close dialog.
            DialogResult = DialogResult.OK;
        }
    }
    
}
