/*
 * Shows a modal, always-on-top version-error dialog that the user cannot dismiss until a countdown
 * finishes. The constructor first checks that the assembly defining the Request object's type
 * matches the assembly calling AssemblyCheck, and throws if not. Loading the form starts the
 * countdown timer. Each tick updates the OK button's caption and advances the counter i. The
 * FormClosing handler reads that same counter to block closing until the countdown ends.
 */
using CyraNia.Resources.Dialogs.Win32;
using System;
using System.Windows.Forms;
using CyraNia.Environment;

namespace CyraNia.Resources.Dialogs.Win32
{
    public class LicenseExceptionDialog : Form
    {
        #region Variables

        private Timer timer;
        /// <summary>
        /// Counts down the number shown on the button, while i counts up to timeReamaining.
        /// </summary>
        private int timeStart = 9;
        private int timeReamaining = 9;
        private int i = 0;
        System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Label lb_title;
        internal System.Windows.Forms.Label lb_small_title;
        internal System.Windows.Forms.Button btn_ok;
        internal System.Windows.Forms.LinkLabel llb_moreInfo;
        internal System.Windows.Forms.Label lb_versionslabel;
        internal System.Windows.Forms.Label lb_versions;
        internal System.Windows.Forms.PictureBox pb_warn;

        #endregion Variables

        #region Constructor

        public LicenseExceptionDialog(object Request)
        {
            try
            {
                var asm = System.Reflection.Assembly.GetAssembly(Request.GetType());
                if (!AssemblyCheck(asm))
                    throw new Exception(Ascii.ReadValue("0203334943"));
            }
            catch (Exception ex)
            {
                // Any failure, including the mismatch thrown just above, surfaces as one exception
                // whose message has this prefix plus the inner message.
                throw new Exception(Ascii.ReadValue("0100452165") + ex.Message);
            }

            this.Load +=
                (a, e) =>
                {
                    LicenseInstance.ExDialogVisibility = true;

                    this.DoTimer();
                };

            this.FormClosing +=
                (a, e) =>
                {
                    // Closing stays cancelled until the tick that enables OK has also incremented
                    // i past timeReamaining.
                    if (i < timeReamaining)
                        e.Cancel = true;
                };

            this.InitializeComponent();
        }

        private bool AssemblyCheck(System.Reflection.Assembly a)
        {
            try
            {
                var dllname = a.FullName;
                var eqname = System.Reflection.Assembly.GetCallingAssembly().FullName;
                var indexdll = dllname.LastIndexOf(Ascii.ReadValue("2001232864"));
                var indexeq = eqname.LastIndexOf(Ascii.ReadValue("2001232864"));

                // Compares the 31 characters starting at the marker's last occurrence. If the
                // marker is missing (index -1) or fewer than 31 characters follow it, Substring
                // throws and the check returns false.
                if (dllname.Substring(indexdll, 31).Equals(eqname.Substring(indexeq, 31)))
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        void DoTimer()
        {
            // Shows timeStart + 1 (10) before the first tick. Each tick then shows timeStart (9,
            // 8, … 0) before decrementing.
            btn_ok.Text = Ascii.ReadValue("0700455115") + (timeStart + 1) + Ascii.ReadValue("2101431115");
            timer = new Timer();
            timer.Tick += (a, e) =>
            {
                this.Invoke(new Action(() =>
                {
                    btn_ok.Text = Ascii.ReadValue("0700455115") + timeStart + Ascii.ReadValue("2101431115");

                    // This is reached on the tenth tick (i = 9). The caption is replaced and OK is
                    // enabled, and the timer is released.
                    if (i == timeReamaining)
                    {
                        btn_ok.Text = Ascii.ReadValue("0905514119");
                        /// 확인버튼 클릭 가능으로
                        btn_ok.Enabled = true;

                        timer.Stop();
                        timer.Enabled = false;
                        timer.Stop();
                        timer.Dispose();
                        timer = null;
                    }

                    timeStart--;
                    i++;
                }));
            };

            timer.Interval = 1;
            timer.Enabled = true;
            timer.Start();
        }

        private void okbtnclick(object a, EventArgs e)
        {
            // Setting DialogResult closes the modal form. The button is only enabled once closing
            // is no longer cancelled.
            this.DialogResult = DialogResult.OK;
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
        /// Lays out the controls. The OK button starts disabled and is enabled only by the
        /// countdown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseExceptionDialog));
            this.lb_title = new System.Windows.Forms.Label();
            this.lb_small_title = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.llb_moreInfo = new System.Windows.Forms.LinkLabel();
            this.lb_versionslabel = new System.Windows.Forms.Label();
            this.lb_versions = new System.Windows.Forms.Label();
            this.pb_warn = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_warn)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_title
            // 
            this.lb_title.AutoSize = true;
            this.lb_title.Location = new System.Drawing.Point(10, 67);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(314, 39);
            this.lb_title.TabIndex = 57;
            this.lb_title.Text = "지원하지 않는 버전입니다. 최신버전으로 업데이트 바랍니다. \n본 장치 및 연관 장치를 사용 \r\n할 수 없습니다. 또한 외부 연결장치에 대한 악성 행위로 간주 될 수 있습니다.";
            // 
            // lb_small_title
            // 
            this.lb_small_title.AutoSize = true;
            this.lb_small_title.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_small_title.Location = new System.Drawing.Point(65, 39);
            this.lb_small_title.Name = "lb_small_title";
            this.lb_small_title.Size = new System.Drawing.Size(271, 13);
            this.lb_small_title.TabIndex = 56;
            this.lb_small_title.Text = "버전이 맞지 않습니다. 현재 버전으로 사용할 수 없습니다.";
            // 
            // btn_ok
            // 
            this.btn_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_ok.Enabled = false;
            this.btn_ok.Location = new System.Drawing.Point(273, 124);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(67, 23);
            this.btn_ok.TabIndex = 55;
            this.btn_ok.Text = "확인";
            this.btn_ok.Click += new System.EventHandler(this.okbtnclick);
            // 
            // llb_moreInfo
            // 
            this.llb_moreInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.llb_moreInfo.AutoSize = true;
            this.llb_moreInfo.Location = new System.Drawing.Point(121, 129);
            this.llb_moreInfo.Name = "llb_moreInfo";
            this.llb_moreInfo.Size = new System.Drawing.Size(139, 13);
            this.llb_moreInfo.TabIndex = 54;
            this.llb_moreInfo.TabStop = true;
            this.llb_moreInfo.Text = "mimerel 웹하드 이동";
            // 
            // lb_versionslabel
            // 
            this.lb_versionslabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lb_versionslabel.AutoSize = true;
            this.lb_versionslabel.Location = new System.Drawing.Point(11, 130);
            this.lb_versionslabel.Name = "lb_versionslabel";
            this.lb_versionslabel.Size = new System.Drawing.Size(105, 13);
            this.lb_versionslabel.TabIndex = 53;
            this.lb_versionslabel.Text = "최신  버전 다운로드 :";
            // 
            // lb_versions
            // 
            this.lb_versions.AutoSize = true;
            this.lb_versions.Location = new System.Drawing.Point(63, 4);
            this.lb_versions.Name = "lb_versions";
            this.lb_versions.Size = new System.Drawing.Size(151, 13);
            this.lb_versions.TabIndex = 52;
            this.lb_versions.Text = "★★★ mimerel ★★★";
            // 
            // pb_warn
            // 
            this.pb_warn.Image = ((System.Drawing.Image)(resources.GetObject("pb_warn.Image")));
            this.pb_warn.Location = new System.Drawing.Point(9, 4);
            this.pb_warn.Name = "pb_warn";
            this.pb_warn.Size = new System.Drawing.Size(48, 48);
            this.pb_warn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_warn.TabIndex = 51;
            this.pb_warn.TabStop = false;
            // 
            // LicenseExceptionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 151);
            this.Controls.Add(this.lb_title);
            this.Controls.Add(this.lb_small_title);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.llb_moreInfo);
            this.Controls.Add(this.lb_versionslabel);
            this.Controls.Add(this.lb_versions);
            this.Controls.Add(this.pb_warn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionErrorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "버전 인증 오류";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pb_warn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Constructor
    }
}
