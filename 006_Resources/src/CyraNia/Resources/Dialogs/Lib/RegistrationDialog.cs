/*
 * Shows which of four features the current registration includes and lets the user start
 * re-activation. Construction runs the same caller-assembly check as the exception dialog and
 * throws when it fails. On Load, the dialog sets a shared visibility flag and creates an
 * ApplicationSecurity if the caller did not supply one through Registration. It then loads two
 * marker bitmaps from embedded resources and marks each feature with one of them. Re-register
 * subscribes validateRegistration to ActivationCompleted and starts activation; on success the
 * handler restarts a Windows service, shows the returned code and closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using CyraNia.Environment;

namespace CyraNia.Resources.Dialogs.Lib
{
   public class RegistrationDialog : Form
   {
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.PictureBox c1;
      private System.Windows.Forms.PictureBox c2;
      private System.Windows.Forms.PictureBox c3;
      private System.Windows.Forms.PictureBox c4;
      private System.Windows.Forms.Label pcStd;
      private System.Windows.Forms.Button btnOK;
      private System.Windows.Forms.Label eEnt;
      private System.Windows.Forms.Label eStd;
      private System.Windows.Forms.LinkLabel lnkInstructions;
      private System.Windows.Forms.Label Label8;
      private System.Windows.Forms.TextBox r_txt;
      private System.Windows.Forms.Button btnRegister;
      private System.Windows.Forms.Label Label3;
      private System.Windows.Forms.Label Label2;
      private System.Windows.Forms.Label Label4;
      private System.Windows.Forms.PictureBox PictureBox1;
      private System.Windows.Forms.Label lConv;
      private System.Windows.Forms.Label lDraw;
      private System.Windows.Forms.Label lOCR;

      /// <summary>
      /// Marker images loaded on Load: X marks a feature found in Registration.Products, and O
      /// marks one that is absent. Label3 and Label2 show them as a legend.
      /// </summary>
      private Bitmap X;
      private Bitmap O;
      private string Code;

      /// <summary>
      /// Backing field for Registration. The caller may set it before the form is shown; otherwise
      /// loadRegistrationDialog creates it.
      /// </summary>
      private ApplicationSecurity tRegistration;
      
      public RegistrationDialog(Object Request)
      {
         Assembly mCaller;

         try
         {
            mCaller = Assembly.GetAssembly(Request.GetType());
            if (!validateRGASCaller(mCaller))
               throw new Exception(u.dx(558311153));
         }
         catch (Exception ex)
         {
            // Any failure, including a null Request or a failed check, is rethrown as one
            // Exception whose message is a fixed prefix plus the original message.
            throw new Exception(u.dx(558311124) + ex.Message);
         }
         this.Load += new EventHandler(loadRegistrationDialog);

         InitializeComponent();
      }
      
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region "InitializeComponents"
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDialog));
         this.btnRegister = new System.Windows.Forms.Button();
         this.pcStd = new System.Windows.Forms.Label();
         this.Label2 = new System.Windows.Forms.Label();
         this.Label3 = new System.Windows.Forms.Label();
         this.lnkInstructions = new System.Windows.Forms.LinkLabel();
         this.Label8 = new System.Windows.Forms.Label();
         this.r_txt = new System.Windows.Forms.TextBox();
         this.btnOK = new System.Windows.Forms.Button();
         this.eStd = new System.Windows.Forms.Label();
         this.eEnt = new System.Windows.Forms.Label();
         this.Label4 = new System.Windows.Forms.Label();
         this.PictureBox1 = new System.Windows.Forms.PictureBox();
         this.c4 = new System.Windows.Forms.PictureBox();
         this.c1 = new System.Windows.Forms.PictureBox();
         this.lConv = new System.Windows.Forms.Label();
         this.c2 = new System.Windows.Forms.PictureBox();
         this.lDraw = new System.Windows.Forms.Label();
         this.c3 = new System.Windows.Forms.PictureBox();
         this.lOCR = new System.Windows.Forms.Label();
         ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.c4)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.c1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.c2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.c3)).BeginInit();
         this.SuspendLayout();
         // 
         // btnRegister
         // 
         this.btnRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnRegister.Location = new System.Drawing.Point(200, 170);
         this.btnRegister.Name = "btnRegister";
         this.btnRegister.Size = new System.Drawing.Size(67, 23);
         this.btnRegister.TabIndex = 49;
         this.btnRegister.Text = "Re-register";
         this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
         // 
         // pcStd
         // 
         this.pcStd.AutoSize = true;
         this.pcStd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.pcStd.Location = new System.Drawing.Point(90, 30);
         this.pcStd.Name = "pcStd";
         this.pcStd.Size = new System.Drawing.Size(142, 13);
         this.pcStd.TabIndex = 44;
         this.pcStd.Text = "Professional Conversion";
         this.pcStd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // Label2
         // 
         this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.Label2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.Label2.Location = new System.Drawing.Point(112, 103);
         this.Label2.Name = "Label2";
         this.Label2.Size = new System.Drawing.Size(105, 16);
         this.Label2.TabIndex = 43;
         this.Label2.Text = "Exclusive control";
         this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // Label3
         // 
         this.Label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.Label3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.Label3.Location = new System.Drawing.Point(14, 103);
         this.Label3.Name = "Label3";
         this.Label3.Size = new System.Drawing.Size(92, 16);
         this.Label3.TabIndex = 42;
         this.Label3.Text = "All v2 developers";
         this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // lnkInstructions
         // 
         this.lnkInstructions.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.lnkInstructions.AutoSize = true;
         this.lnkInstructions.Location = new System.Drawing.Point(122, 176);
         this.lnkInstructions.Name = "lnkInstructions";
         this.lnkInstructions.Size = new System.Drawing.Size(36, 13);
         this.lnkInstructions.TabIndex = 37;
         this.lnkInstructions.TabStop = true;
         this.lnkInstructions.Text = "Close";
         // 
         // Label8
         // 
         this.Label8.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.Label8.AutoSize = true;
         this.Label8.Location = new System.Drawing.Point(9, 126);
         this.Label8.Name = "Label8";
         this.Label8.Size = new System.Drawing.Size(320, 13);
         this.Label8.TabIndex = 41;
         this.Label8.Text = "Activate the included feature(s) by entering the registration code below:";
         // 
         // r_txt
         // 
         this.r_txt.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.r_txt.BackColor = System.Drawing.SystemColors.Window;
         this.r_txt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.r_txt.Location = new System.Drawing.Point(49, 144);
         this.r_txt.Name = "r_txt";
         this.r_txt.ReadOnly = true;
         this.r_txt.Size = new System.Drawing.Size(280, 20);
         this.r_txt.TabIndex = 40;
         this.r_txt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         // 
         // btnOK
         // 
         this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnOK.Location = new System.Drawing.Point(273, 170);
         this.btnOK.Name = "btnOK";
         this.btnOK.Size = new System.Drawing.Size(67, 23);
         this.btnOK.TabIndex = 39;
         this.btnOK.Text = "Close";
         this.btnOK.Click += new System.EventHandler((Object sender, EventArgs e) => 
         {
         	DialogResult = DialogResult.OK;
         });
         // 
         // eStd
         // 
         this.eStd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.eStd.AutoSize = true;
         this.eStd.Location = new System.Drawing.Point(15, 147);
         this.eStd.Name = "eStd";
         this.eStd.Size = new System.Drawing.Size(35, 13);
         this.eStd.TabIndex = 38;
         this.eStd.Text = "Code:";
         // 
         // eEnt
         // 
         this.eEnt.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.eEnt.AutoSize = true;
         this.eEnt.Location = new System.Drawing.Point(9, 176);
         this.eEnt.Name = "eEnt";
         this.eEnt.Size = new System.Drawing.Size(105, 13);
         this.eEnt.TabIndex = 36;
         this.eEnt.Text = "For more information:";
         // 
         // Label4
         // 
         this.Label4.AutoSize = true;
         this.Label4.Location = new System.Drawing.Point(66, 12);
         this.Label4.Name = "Label4";
         this.Label4.Size = new System.Drawing.Size(157, 13);
         this.Label4.TabIndex = 35;
         this.Label4.Text = "Which edition have you purchased? ";
         // 
         // PictureBox1
         // 
         this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
         this.PictureBox1.Location = new System.Drawing.Point(12, 12);
         this.PictureBox1.Name = "PictureBox1";
         this.PictureBox1.Size = new System.Drawing.Size(48, 48);
         this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
         this.PictureBox1.TabIndex = 34;
         this.PictureBox1.TabStop = false;
         // 
         // c4
         // 
         this.c4.Location = new System.Drawing.Point(72, 30);
         this.c4.Name = "c4";
         this.c4.Size = new System.Drawing.Size(16, 16);
         this.c4.TabIndex = 51;
         this.c4.TabStop = false;
         // 
         // c1
         // 
         this.c1.Location = new System.Drawing.Point(72, 47);
         this.c1.Name = "c1";
         this.c1.Size = new System.Drawing.Size(16, 16);
         this.c1.TabIndex = 53;
         this.c1.TabStop = false;
         // 
         // lConv
         // 
         this.lConv.AutoSize = true;
         this.lConv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.lConv.Location = new System.Drawing.Point(90, 47);
         this.lConv.Name = "lConv";
         this.lConv.Size = new System.Drawing.Size(161, 13);
         this.lConv.TabIndex = 52;
         this.lConv.Text = "Black &&&& White Conversion";
         this.lConv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // c2
         // 
         this.c2.Location = new System.Drawing.Point(72, 64);
         this.c2.Name = "c2";
         this.c2.Size = new System.Drawing.Size(16, 16);
         this.c2.TabIndex = 55;
         this.c2.TabStop = false;
         // 
         // lDraw
         // 
         this.lDraw.AutoSize = true;
         this.lDraw.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.lDraw.Location = new System.Drawing.Point(90, 64);
         this.lDraw.Name = "lDraw";
         this.lDraw.Size = new System.Drawing.Size(227, 13);
         this.lDraw.TabIndex = 54;
         this.lDraw.Text = "Advanced Imaging and Printing, Draw Type";
         this.lDraw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // c3
         // 
         this.c3.Location = new System.Drawing.Point(72, 81);
         this.c3.Name = "c3";
         this.c3.Size = new System.Drawing.Size(16, 16);
         this.c3.TabIndex = 57;
         this.c3.TabStop = false;
         // 
         // lOCR
         // 
         this.lOCR.AutoSize = true;
         this.lOCR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.lOCR.Location = new System.Drawing.Point(90, 81);
         this.lOCR.Name = "lOCR";
         this.lOCR.Size = new System.Drawing.Size(229, 13);
         this.lOCR.TabIndex = 56;
         this.lOCR.Text = "Advanced Imaging and Printing, Convert Type";
         this.lOCR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // RegistrationDialog
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(348, 199);
         this.Controls.Add(this.c3);
         this.Controls.Add(this.lOCR);
         this.Controls.Add(this.c2);
         this.Controls.Add(this.lDraw);
         this.Controls.Add(this.c1);
         this.Controls.Add(this.lConv);
         this.Controls.Add(this.c4);
         this.Controls.Add(this.btnRegister);
         this.Controls.Add(this.pcStd);
         this.Controls.Add(this.Label2);
         this.Controls.Add(this.Label3);
         this.Controls.Add(this.lnkInstructions);
         this.Controls.Add(this.Label8);
         this.Controls.Add(this.r_txt);
         this.Controls.Add(this.btnOK);
         this.Controls.Add(this.eStd);
         this.Controls.Add(this.eEnt);
         this.Controls.Add(this.Label4);
         this.Controls.Add(this.PictureBox1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "RegDialog";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "ImageAndPrintSDK";
         this.TopMost = true;
         ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.c4)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.c1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.c2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.c3)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

      /// <summary>
      /// Compares the 31 characters starting at the last occurrence of a fixed marker in two full
      /// names: the assembly that called this method and the Request's assembly. If the marker is
      /// missing or the tail is shorter, Substring throws and the method returns false.
      /// </summary>
      private bool validateRGASCaller(Assembly a)
      {
         try
         {
            var CurrentCaller = a.FullName;
            var MasterCaller = Assembly.GetCallingAssembly().FullName;
            var pos1 = MasterCaller.LastIndexOf(u.dx(558311114));
            var pos2 = CurrentCaller.LastIndexOf(u.dx(558311114));
            var s1 = MasterCaller.Substring(pos1, 31);
            var s2 = CurrentCaller.Substring(pos2, 31);

            return s1.Equals(s2);
         }
         catch
         {
            return false;
         }
      }

      public string RegistrationCode
      {
         get{ return Code; }
         set{ Code = value; }
      }
      public ApplicationSecurity Registration
      {
         get { return tRegistration; }
         set{ tRegistration = value; }
      }
      private void loadRegistrationDialog(Object a,EventArgs e)
      {
         LicenseInstance.RegDialogVisibility = true;
         if (Registration == null)
            Registration = new ApplicationSecurity(this, null);

         // The bitmaps must be loaded before renderProductStatus runs, because it clones them for
         // every feature icon.
         Assembly ass = Assembly.GetExecutingAssembly();
         System.IO.Stream res = ass.GetManifestResourceStream(u.dx(558311220));
         O = new Bitmap(res);
         res = ass.GetManifestResourceStream(u.dx(558311183));
         X = new Bitmap(res);

         Label3.Image = X;
         Label2.Image = O;

         renderProductStatus();
      }
      private void validateRegistration(object sender, Boolean isRegistered,string registrationCode)
      {
         // Unsubscribes first, so the handler runs once per activation and repeated Re-register
         // clicks do not stack subscriptions.
         Registration.ActivationCompleted -= new ApplicationSecurity.ActivationCompletedDelegate(validateRegistration);
         if (isRegistered)
         {
            restartLicenseService();
            // registrationCode is the message body for both outcomes. Only success restarts the
            // service and sets DialogResult, which closes the form.
            MessageBox.Show(this,registrationCode,u.dx(558310309),MessageBoxButtons.OK,MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
         }
         else
         {
            MessageBox.Show(this, registrationCode, u.dx(558310309), MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }
      private void renderProductStatus()
      {
         if (Registration != null)
         {
            // Each feature gets its own clone of X or O, so no two PictureBoxes share a Bitmap.
            // For example, if Products contains only the first and third names checked, c4 and c2
            // show X, while c1 and c3 show O.
            Action rSetup = new Action(() =>
               {
                  r_txt.Text = Registration.RegKey.ToString();
                  if (Array.IndexOf(Registration.Products, u.dx(558309776)) != -1)
                  {
                     c4.Image = X.Clone() as Bitmap;
                  }
                  else
                  {
                     c4.Image = O.Clone() as Bitmap;
                  }
                  if (Array.IndexOf(Registration.Products, u.dx(558309766)) != -1)
                  {
                     c1.Image = X.Clone() as Bitmap;
                  }
                  else
                  {
                     c1.Image = O.Clone() as Bitmap;
                  }
                  if (Array.IndexOf(Registration.Products, u.dx(558309748)) != -1)
                  {
                     c2.Image = X.Clone() as Bitmap;
                  }
                  else
                  {
                     c2.Image = O.Clone() as Bitmap;
                  }
                  if (Array.IndexOf(Registration.Products, u.dx(558309728)) != -1)
                  {
                     c3.Image = X.Clone() as Bitmap;
                  }
                  else
                  {
                     c3.Image = O.Clone() as Bitmap;
                  }

                  // Leaves RegistrationCode holding the same text as the read-only code box.
                  RegistrationCode = Registration.RegKey.ToString();
                  btnRegister.Enabled = true;
               });
            this.Invoke(rSetup);
         }
         else
         {
            // Fallback with no registration: all four features are marked absent.
            this.Invoke(new Action(() =>
              {
                 c4.Image = (O.Clone() as Bitmap);
                 c1.Image = (O.Clone() as Bitmap);
                 c2.Image = (O.Clone() as Bitmap);
                 c3.Image = (O.Clone() as Bitmap);
              }));
         }
      }
      /// <summary>
      /// Stops the service and waits up to 10 seconds for Stopped, then gives Start the time that
      /// is left. For example, if stopping takes 3,000 ms, the wait for Running gets 7,000 ms. If a
      /// wait runs out, WaitForStatus throws. That exception, and any other one, is swallowed by
      /// the outer empty catch, so the caller gets no result from the restart.
      /// </summary>
      private void restartLicenseService()
      {
         try
         {
            var svc = new System.ServiceProcess.ServiceController(u.dx(558310300));
            int timeoutMilliseconds = 10000;

            try
            {
               int millisec1 = System.Environment.TickCount;
               TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
               svc.Stop();                                       
               svc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, timeout);

               // count the rest of the timeout
               int millisec2 = System.Environment.TickCount;
               timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));
               svc.Start();
               svc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, timeout);
            }                                                    
            finally
            {
               if (svc != null)
                  ((IDisposable)svc).Dispose();
            }
         }
         catch { }
      }
      private void btnRegister_Click(object sender, EventArgs e)
      {
         // Subscribing before ActivateLicense puts the handler in place even if
         // ActivationCompleted is raised before the call returns.
         Registration.ActivationCompleted += new ApplicationSecurity.ActivationCompletedDelegate(validateRegistration);
         Registration.ActivateLicense();
      }
   }
}
