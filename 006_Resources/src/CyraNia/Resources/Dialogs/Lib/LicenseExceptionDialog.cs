/*
 * Shows a license-validation notice that cannot be closed until a short countdown has run. The
 * constructor checks that the object passed in comes from an assembly whose full name matches this
 * dialog's caller over a 31-character slice, and refuses to build the form otherwise. On Load, the
 * dialog sets a shared visibility flag and starts a timer. Each tick updates the OK button's
 * countdown text, and the FormClosing handler cancels any close until enough ticks have been
 * counted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using CyraNia.Environment;

namespace CyraNia.Resources.Dialogs.Lib
{
   public class LicenseExceptionDialog : Form
   {
      private System.Windows.Forms.Timer clock;
      /// <summary>
      /// Countdown shown on the button: startTimer shows 10 before the first tick, then ticks show
      /// 9 down to 0.
      /// </summary>
      private int adjustableMsgDelay = 9;
      /// <summary>
      /// Ticks counted so far, compared with conteoMsg2 (9). A close is cancelled while this is
      /// below 9, and the tick that finds it equal to 9, the tenth, unlocks the button.
      /// </summary>
      private int conteoMsg = 0;
      private int conteoMsg2 = 9;

      public LicenseExceptionDialog(Object Request)
      {
         Assembly mCaller;

         try
         {
            mCaller = Assembly.GetAssembly(Request.GetType());
            if (!validateRGASCaller(mCaller))
               throw new Exception(u.dx(558311153));
         }
         catch(Exception ex)
         {
            // Every failure, including a null Request and the failed check just above, is rethrown
            // as one Exception whose message is a fixed prefix plus the original message.
            throw new Exception(u.dx(558311124)+ex.Message);
         }

         this.Load += new EventHandler(loadExceptionDialog);
         this.FormClosing += new FormClosingEventHandler((a, e) =>
       {
          // Cancels every close, including the one caused by setting DialogResult, until nine
          // ticks have run.
          if (conteoMsg < conteoMsg2)
             e.Cancel = true;
       });

         InitializeComponent();
      }

      /// <summary>
      /// Takes the last occurrence of a fixed marker in each assembly's full name and compares the
      /// 31 characters that start there. A missing marker (LastIndexOf gives -1) or a shorter tail
      /// makes Substring throw, and the catch returns false.
      /// </summary>
      private bool validateRGASCaller(Assembly a)
      {
         try
         {
            var CurrentCaller = a.FullName;
            var MasterCaller = Assembly.GetCallingAssembly().FullName;
            var pos1 = MasterCaller.LastIndexOf(u.dx(558311114));
            var pos2 = CurrentCaller.LastIndexOf(u.dx(558311114));
            var s1 = MasterCaller.Substring(pos1,31);
            var s2 = CurrentCaller.Substring(pos2, 31);

            return s1.Equals(s2);
         }
         catch
         {
            return false;
         }
      }
      private void loadExceptionDialog(Object a, EventArgs e)
      {
         LicenseInstance.ExDialogVisibility = true;
         startTimer();
      }
      
      /// <summary>
      /// Tick 1 shows 9 and moves conteoMsg to 1. Tick 10 shows 0, finds conteoMsg equal to 9, sets
      /// the final text, enables OK, and stops and releases the timer.
      /// </summary>
      private void clockTick(Object a, EventArgs e)
      {
         this.Invoke(new Action(() =>
            {
               btnOK.Text = u.dx(558310597)+adjustableMsgDelay.ToString()+u.dx(558310605);
               if (conteoMsg == conteoMsg2)
               {
                  btnOK.Text = u.dx(558310987);
                  btnOK.Enabled = true;
                  clock.Stop();
                  clock.Enabled = false;
                  clock.Stop();
                  clock.Dispose();
                  clock = null;
               }
               adjustableMsgDelay--;
               conteoMsg++;
            }));
      }

      private void startTimer()
      {
         int waitMsg = adjustableMsgDelay + 1;
         btnOK.Text = u.dx(558310597)+ waitMsg.ToString() +u.dx(558310605);
         clock = new Timer();
         clock.Tick += new EventHandler(clockTick);
         clock.Interval = 1;
         clock.Enabled = true;
         clock.Start();
      }

      private void btnOK_Click(Object a,EventArgs e)
      {
         DialogResult = DialogResult.OK;
      }

      #region "InitializeComponent stuff"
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

      #region "components"
      private System.ComponentModel.IContainer components;
      internal System.Windows.Forms.Label Label1;
      internal System.Windows.Forms.Label Label2;
      internal System.Windows.Forms.Button btnOK;
      internal System.Windows.Forms.LinkLabel lnkInstructions;
      internal System.Windows.Forms.Label Label3;
      internal System.Windows.Forms.Label lblServIDInfo2;
      internal System.Windows.Forms.PictureBox PictureBox1;

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseExceptionDialog));
         this.Label1 = new System.Windows.Forms.Label();
         this.Label2 = new System.Windows.Forms.Label();
         this.btnOK = new System.Windows.Forms.Button();
         this.lnkInstructions = new System.Windows.Forms.LinkLabel();
         this.Label3 = new System.Windows.Forms.Label();
         this.lblServIDInfo2 = new System.Windows.Forms.Label();
         this.PictureBox1 = new System.Windows.Forms.PictureBox();
         ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // Label1
         // 
         this.Label1.AutoSize = true;
         this.Label1.Location = new System.Drawing.Point(10, 67);
         this.Label1.Name = "Label1";
         this.Label1.Size = new System.Drawing.Size(314, 39);
         this.Label1.TabIndex = 57;
         this.Label1.Text = "Countless attempts to validate your license have failed.\r\n\r\nThis is a serious is" +
             "sue that may require service from our engineering.";
         // 
         // Label2
         // 
         this.Label2.AutoSize = true;
         this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Label2.Location = new System.Drawing.Point(65, 39);
         this.Label2.Name = "Label2";
         this.Label2.Size = new System.Drawing.Size(271, 13);
         this.Label2.TabIndex = 56;
         this.Label2.Text = "Licensing has been compromised - result: LICENSED TRIAL MODE";
         // 
         // btnOK
         // 
         this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.btnOK.Enabled = false;
         this.btnOK.Location = new System.Drawing.Point(273, 124);
         this.btnOK.Name = "btnOK";
         this.btnOK.Size = new System.Drawing.Size(67, 23);
         this.btnOK.TabIndex = 55;
         this.btnOK.Text = "OK";
         this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
         // 
         // lnkInstructions
         // 
         this.lnkInstructions.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.lnkInstructions.AutoSize = true;
         this.lnkInstructions.Location = new System.Drawing.Point(121, 129);
         this.lnkInstructions.Name = "lnkInstructions";
         this.lnkInstructions.Size = new System.Drawing.Size(139, 13);
         this.lnkInstructions.TabIndex = 54;
         this.lnkInstructions.TabStop = true;
         this.lnkInstructions.Text = "Click here for instructions";
         // 
         // Label3
         // 
         this.Label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.Label3.AutoSize = true;
         this.Label3.Location = new System.Drawing.Point(11, 130);
         this.Label3.Name = "Label3";
         this.Label3.Size = new System.Drawing.Size(105, 13);
         this.Label3.TabIndex = 53;
         this.Label3.Text = "For more information:";
         // 
         // lblServIDInfo2
         // 
         this.lblServIDInfo2.AutoSize = true;
         this.lblServIDInfo2.Location = new System.Drawing.Point(63, 4);
         this.lblServIDInfo2.Name = "lblServIDInfo2";
         this.lblServIDInfo2.Size = new System.Drawing.Size(151, 13);
         this.lblServIDInfo2.TabIndex = 52;
         this.lblServIDInfo2.Text = "License Validation Exception";
         // 
         // PictureBox1
         // 
         this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
         this.PictureBox1.Location = new System.Drawing.Point(9, 4);
         this.PictureBox1.Name = "PictureBox1";
         this.PictureBox1.Size = new System.Drawing.Size(48, 48);
         this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
         this.PictureBox1.TabIndex = 51;
         this.PictureBox1.TabStop = false;
         // 
         // LicenseExceptionDialog
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(348, 151);
         this.Controls.Add(this.Label1);
         this.Controls.Add(this.Label2);
         this.Controls.Add(this.btnOK);
         this.Controls.Add(this.lnkInstructions);
         this.Controls.Add(this.Label3);
         this.Controls.Add(this.lblServIDInfo2);
         this.Controls.Add(this.PictureBox1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "ServIDExceptionDialog";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "License Validation Exception";
         this.TopMost = true;
         ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion
      #endregion

   }
}
