/*
 * Shows which licensed products are active on this machine and lets the user start an online
 * activation. The constructor checks that the request object's assembly carries the same public
 * key token as this dialog's assembly. The Load handler then loads two state icons from embedded
 * resources and creates an ApplicationSecurity if none was assigned. It marks each product on or
 * off, and enables Activate whenever at least one product is missing. Activate subscribes to
 * ActivationCompleted, and the completion handler unsubscribes, restarts a Windows service on
 * success and closes the dialog.
 */
#region Using directives

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

#endregion //Using directives

namespace CyraNia.Environment.Dialogs.Win32
{
    /// <summary>
    /// Summary description for RegistrationDialog.
    /// </summary>
    public class RegistrationDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// The "on" and "off" icons, loaded in the Load handler; FillData and ClearData hand each
        /// PictureBox its own clone of them.
        /// </summary>
        private Bitmap onBmp;
        private Bitmap offBmp;
        /// <summary>
        /// Holds CPUKeyCode as text once FillData has run, and stays null until then.
        /// </summary>
        private string regCode;
        /// <summary>
        /// Stays null until a caller assigns Registration or the Load handler creates a default
        /// instance.
        /// </summary>
        private ApplicationSecurity registration = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictBox_Win;
        private System.Windows.Forms.PictureBox pictBox_Out;
        private System.Windows.Forms.PictureBox pictBox_Screen;
        private System.Windows.Forms.PictureBox pictBox_Toolkit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Label items;
        private System.Windows.Forms.Label onmark;
        private System.Windows.Forms.LinkLabel Register;
        private System.Windows.Forms.Label linkreg;
        private System.Windows.Forms.TextBox txtCPUKeyCode;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pictBox_logo;
        private Label label6;
        private Label label7;

        /// <summary>
        /// Any failure, including a null Request that throws on GetType, is rethrown with the "not
        /// a valid object" prefix. The Load handler is attached before InitializeComponent, so it
        /// runs on first display.
        /// </summary>
        public RegistrationDialog(object Request)
        {
            Assembly assembly = null;
            try
            {
                assembly = Assembly.GetAssembly(Request.GetType());
                if (!checkValidAssemlby(assembly))
                    throw new Exception("Can not detect any license in project !!!");

            }
            catch (Exception ex)
            {
                throw new Exception("Request object is not a valid object !!! " + ex.Message);
            }

            Load += new System.EventHandler(this.RegistrationDialog_Load);

            InitializeComponent();
        }

        /// <summary>
        /// Compares the 31 characters that start at the last "PublicKeyToken=" in the full name of the
        /// assembly that calls this method with the same span in the given assembly's name. Any
        /// exception counts as a mismatch, so the method returns false.
        /// </summary>
        private bool checkValidAssemlby(Assembly assembly)
        {
            // "PublicKeyToken=" is 15 characters and the token is 16 hex digits, so 31 covers
            // both. A name ending in "PublicKeyToken=null" leaves only 19 characters, and a name
            // with no token gives index -1. Both make Substring throw, and the method returns
            // false.
            try
            {
                string refAsmFull = assembly.FullName;
                string realFull = Assembly.GetCallingAssembly().FullName;
                int tokenIndex1 = realFull.LastIndexOf("PublicKeyToken=");
                int tokenIndex2 = refAsmFull.LastIndexOf("PublicKeyToken=");
                string regToken = realFull.Substring(tokenIndex1, 31);
                string refToken = refAsmFull.Substring(tokenIndex2, 31);
                return regToken.Equals(refToken);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The CPU key code text recorded by FillData, readable after the dialog closes.
        /// </summary>
        public string RegistrationCode
        {
            get { return this.regCode; }
        }

        private void setRegistrationCode(string _regCode)
        {
            this.regCode = _regCode;
        }

        /// <summary>
        /// Assigning this before showing the dialog makes the Load handler keep that instance
        /// instead of creating one.
        /// </summary>
        public ApplicationSecurity Registration
        {
            get { return this.registration; }
            set
            {
                this.registration = value;
            }
        }

        #region Methods
        private void RegistrationDialog_Load(object _sender, System.EventArgs _e)
        {
            LicenseInstance.RegDialogVisibility = true;

            // The ApplicationSecurity constructor receives this form and null.
            if (Registration == null)
                Registration = new ApplicationSecurity(this, null);

            Assembly _assembly = Assembly.GetExecutingAssembly();

            Stream _stream = _assembly.GetManifestResourceStream("CyraNia.Environment.Icon.png");
            this.offBmp = new Bitmap(_stream);
            _stream = _assembly.GetManifestResourceStream("CyraNia.Environment.Icon1.png");
            this.onBmp = new Bitmap(_stream);

            // The two legend labels show one icon each, so the user can read the per-product
            // marks.
            items.Image = this.onBmp;
            onmark.Image = this.offBmp;
            // Starts disabled; FillData or ClearData turns it on when a product is missing.
            btnActivate.Enabled = false;

            // The Load handler has just ensured Registration is set, so this call always reaches
            // FillData.
            OnRegistrationRequired();
        }
        
        /// <summary>
        /// Removing the handler first stops later Activate clicks from running this method more
        /// than once per completion.
        /// </summary>
        private void OnActivationCompleted(object _sender, bool _success, string _statusInfo)
        {
            ApplicationSecurity applSecur = _sender as ApplicationSecurity;
            if (applSecur != null)
                applSecur.ActivationCompleted -= new ApplicationSecurity.ActivationCompletedDelegate(this.OnActivationCompleted);
            if (_success)
            {
                RestartService();
                MessageBox.Show(this, _statusInfo, "License Management", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // Setting DialogResult closes a modal dialog. On failure the dialog stays open so
                // the user can retry.
                this.DialogResult = DialogResult.OK;
            }
            else
                MessageBox.Show(this, _statusInfo, "License Management", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }
        #endregion //Methods
        
        private void OnRegistrationRequired()
        {
            // Invoke runs the fill or clear on the form's UI thread.
            if (Registration != null)
                this.Invoke(new MethodInvoker(this.FillData));
            else
                this.Invoke(new MethodInvoker(this.ClearData));
        }

        private void RestartService()
        {
            try
            {
                using (System.ServiceProcess.ServiceController ctrl = new System.ServiceProcess.ServiceController("ILThemeServices"))
                {
                    // Stop and start share one 10-second budget. If stopping takes 3000 ms, the
                    // start wait gets the remaining 7000 ms.
                    int timeout = 10000;//in milliseconds  
                    int startTime = System.Environment.TickCount;
                    TimeSpan timeSpan = TimeSpan.FromMilliseconds(timeout);

                    ctrl.Stop();
                    // WaitForStatus throws on timeout, which skips the start. Every exception here
                    // is swallowed, so the success message still appears.
                    ctrl.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, timeSpan);

                    int endTime = System.Environment.TickCount;
                    timeSpan = TimeSpan.FromMilliseconds(timeout - (endTime - startTime));

                    ctrl.Start();
                    ctrl.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, timeSpan);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Closes a modal dialog with the same DialogResult.OK that a successful activation sets.
        /// </summary>
        private void btnCancel_Click(object _sender, EventArgs _e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The field and the property refer to the same object, so the handler is attached to the
        /// instance that performs the activation.
        /// </summary>
        private void btnActivate_Click(object _sender, System.EventArgs _e)
        {
            registration.ActivationCompleted += new ApplicationSecurity.ActivationCompletedDelegate(this.OnActivationCompleted);
            Registration.ActivateLicense();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDialog));
            this.btnActivate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.onmark = new System.Windows.Forms.Label();
            this.items = new System.Windows.Forms.Label();
            this.Register = new System.Windows.Forms.LinkLabel();
            this.linkreg = new System.Windows.Forms.Label();
            this.txtCPUKeyCode = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictBox_logo = new System.Windows.Forms.PictureBox();
            this.pictBox_Win = new System.Windows.Forms.PictureBox();
            this.pictBox_Out = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pictBox_Screen = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictBox_Toolkit = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Win)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Out)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Screen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Toolkit)).BeginInit();
            this.SuspendLayout();
            // 
            // btnActivate
            // 
            this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActivate.Enabled = false;
            this.btnActivate.Location = new System.Drawing.Point(200, 170);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(67, 23);
            this.btnActivate.TabIndex = 49;
            this.btnActivate.Text = "&Activate";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(90, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 13);
            this.label1.TabIndex = 44;
            this.label1.Text = "Visual Studio Windows Forms";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // onmark
            // 
            this.onmark.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.onmark.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.onmark.Location = new System.Drawing.Point(112, 103);
            this.onmark.Name = "onmark";
            this.onmark.Size = new System.Drawing.Size(105, 16);
            this.onmark.TabIndex = 43;
            this.onmark.Text = "Image Adjustment";
            this.onmark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // items
            // 
            this.items.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.items.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.items.Location = new System.Drawing.Point(14, 103);
            this.items.Name = "items";
            this.items.Size = new System.Drawing.Size(92, 16);
            this.items.TabIndex = 42;
            this.items.Text = "Image Reproducer";
            this.items.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Register
            // 
            this.Register.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Register.AutoSize = true;
            this.Register.Location = new System.Drawing.Point(122, 176);
            this.Register.Name = "Register";
            this.Register.Size = new System.Drawing.Size(36, 13);
            this.Register.TabIndex = 37;
            this.Register.TabStop = true;
            this.Register.Text = "Online";
            // 
            // linkreg
            // 
            this.linkreg.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.linkreg.AutoSize = true;
            this.linkreg.Location = new System.Drawing.Point(9, 126);
            this.linkreg.Name = "linkreg";
            this.linkreg.Size = new System.Drawing.Size(320, 13);
            this.linkreg.TabIndex = 41;
            this.linkreg.Text = "Please copy the above and register the software from a machine that is connected " +
    "to the Internet.";
            // 
            // txtCPUKeyCode
            // 
            this.txtCPUKeyCode.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.txtCPUKeyCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtCPUKeyCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCPUKeyCode.Location = new System.Drawing.Point(49, 144);
            this.txtCPUKeyCode.Name = "txtCPUKeyCode";
            this.txtCPUKeyCode.ReadOnly = true;
            this.txtCPUKeyCode.Size = new System.Drawing.Size(280, 20);
            this.txtCPUKeyCode.TabIndex = 40;
            this.txtCPUKeyCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(273, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 147);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "CPUid:";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "Click to register (need";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(66, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(157, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Registration Certificate for :";
            // 
            // pictBox_logo
            // 
            this.pictBox_logo.Image = ((System.Drawing.Image)(resources.GetObject("pictBox_logo.Image")));
            this.pictBox_logo.Location = new System.Drawing.Point(12, 12);
            this.pictBox_logo.Name = "pictBox_logo";
            this.pictBox_logo.Size = new System.Drawing.Size(48, 48);
            this.pictBox_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictBox_logo.TabIndex = 34;
            this.pictBox_logo.TabStop = false;
            // 
            // pictBox_Win
            // 
            this.pictBox_Win.Location = new System.Drawing.Point(72, 30);
            this.pictBox_Win.Name = "pictBox_Win";
            this.pictBox_Win.Size = new System.Drawing.Size(16, 16);
            this.pictBox_Win.TabIndex = 51;
            this.pictBox_Win.TabStop = false;
            // 
            // pictBox_Out
            // 
            this.pictBox_Out.Location = new System.Drawing.Point(72, 47);
            this.pictBox_Out.Name = "pictBox_Out";
            this.pictBox_Out.Size = new System.Drawing.Size(16, 16);
            this.pictBox_Out.TabIndex = 53;
            this.pictBox_Out.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label5.Location = new System.Drawing.Point(90, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(161, 13);
            this.label5.TabIndex = 52;
            this.label5.Text = "Visual Studio Document/Output";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictBox_Screen
            // 
            this.pictBox_Screen.Location = new System.Drawing.Point(72, 64);
            this.pictBox_Screen.Name = "pictBox_Screen";
            this.pictBox_Screen.Size = new System.Drawing.Size(16, 16);
            this.pictBox_Screen.TabIndex = 55;
            this.pictBox_Screen.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label6.Location = new System.Drawing.Point(90, 64);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(227, 13);
            this.label6.TabIndex = 54;
            this.label6.Text = "Visual Studio Screen Image Capturing API/SDK";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictBox_Toolkit
            // 
            this.pictBox_Toolkit.Location = new System.Drawing.Point(72, 81);
            this.pictBox_Toolkit.Name = "pictBox_Toolkit";
            this.pictBox_Toolkit.Size = new System.Drawing.Size(16, 16);
            this.pictBox_Toolkit.TabIndex = 57;
            this.pictBox_Toolkit.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Location = new System.Drawing.Point(90, 81);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(229, 13);
            this.label7.TabIndex = 56;
            this.label7.Text = "*** SDK 3.0 Comming Soon *** Wish You Happy Year";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RegistrationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 199);
            this.Controls.Add(this.pictBox_Toolkit);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.pictBox_Screen);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.pictBox_Out);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictBox_Win);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.onmark);
            this.Controls.Add(this.items);
            this.Controls.Add(this.Register);
            this.Controls.Add(this.linkreg);
            this.Controls.Add(this.txtCPUKeyCode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pictBox_logo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Visual Studio =====================>";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Win)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Out)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Screen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Toolkit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Each of the four products gets the on icon when ApplicationSecurity.Products contains
        /// it, and the off icon otherwise. Each missing product enables Activate. For example, if
        /// Products holds REPRODUCER and TOOLKIT, pictBox_Win and pictBox_Toolkit are on, the other
        /// two are off, and Activate is enabled.
        /// </summary>
        private void FillData()
        {
            this.txtCPUKeyCode.Text = Registration.CPUKeyCode.ToString();

            if (Array.IndexOf(Registration.Products, ProductInfo.REPRODUCER) != -1)
                this.pictBox_Win.Image = this.onBmp.Clone() as Bitmap;
            else
            {
                this.pictBox_Win.Image = this.offBmp.Clone() as Bitmap;
                this.btnActivate.Enabled = true;
            }

            if (Array.IndexOf(Registration.Products, ProductInfo.DOCUMENT_OUTPUT) != -1)
                this.pictBox_Out.Image = this.onBmp.Clone() as Bitmap;
            else
            {
                this.pictBox_Out.Image = this.offBmp.Clone() as Bitmap;
                this.btnActivate.Enabled = true;
            }

            if (Array.IndexOf(Registration.Products, ProductInfo.ADVANCEDTOOLS) != -1)
                this.pictBox_Screen.Image = this.onBmp.Clone() as Bitmap;
            else
            {
                this.pictBox_Screen.Image = this.offBmp.Clone() as Bitmap;
                this.btnActivate.Enabled = true;
            }
            if (Array.IndexOf(Registration.Products, ProductInfo.TOOLKIT) != -1)
                this.pictBox_Toolkit.Image = this.onBmp.Clone() as Bitmap;
            else
            {
                this.pictBox_Toolkit.Image = this.offBmp.Clone() as Bitmap;
                this.btnActivate.Enabled = true;
            }

            // Stores the same text shown in txtCPUKeyCode, so RegistrationCode matches what the
            // user sees.
            setRegistrationCode(Registration.CPUKeyCode.ToString());
        }


        /// <summary>
        /// With no registration data, every product shows as off and activation is offered.
        /// </summary>
        private void ClearData()
        {
            this.pictBox_Win.Image = this.offBmp.Clone() as Bitmap;
            this.pictBox_Out.Image = this.offBmp.Clone() as Bitmap;
            this.pictBox_Screen.Image = this.offBmp.Clone() as Bitmap;
            this.pictBox_Toolkit.Image = this.offBmp.Clone() as Bitmap;
            this.btnActivate.Enabled = true;
        }
    }

}
