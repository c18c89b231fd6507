namespace CyraNia.Installer.CustomActions.Dialogs
{
  partial class frmIISSetup
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.picSetup = new System.Windows.Forms.PictureBox();
      this.lblWebSite = new System.Windows.Forms.Label();
      this.cboWebSite = new System.Windows.Forms.ComboBox();
      this.lblVirtualDirectory = new System.Windows.Forms.Label();
      this.txtVirtualDirectory = new System.Windows.Forms.TextBox();
      this.rbWebApiService = new System.Windows.Forms.RadioButton();
      this.rbWCFService = new System.Windows.Forms.RadioButton();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.picSetup)).BeginInit();
      this.SuspendLayout();
      // 
      // picSetup
      // 
      this.picSetup.Dock = System.Windows.Forms.DockStyle.Top;
      this.picSetup.Name = "picSetup";
      this.picSetup.Size = new System.Drawing.Size(384, 64);
      this.picSetup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.picSetup.TabStop = false;
      // 
      // lblWebSite
      // 
      this.lblWebSite.AutoSize = true;
      this.lblWebSite.Location = new System.Drawing.Point(12, 80);
      this.lblWebSite.Name = "lblWebSite";
      this.lblWebSite.Text = "Web site:";
      // 
      // cboWebSite
      // 
      this.cboWebSite.DisplayMember = "Name";
      this.cboWebSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboWebSite.Location = new System.Drawing.Point(130, 77);
      this.cboWebSite.Name = "cboWebSite";
      this.cboWebSite.Size = new System.Drawing.Size(240, 21);
      this.cboWebSite.TabIndex = 0;
      // 
      // lblVirtualDirectory
      // 
      this.lblVirtualDirectory.AutoSize = true;
      this.lblVirtualDirectory.Location = new System.Drawing.Point(12, 110);
      this.lblVirtualDirectory.Name = "lblVirtualDirectory";
      this.lblVirtualDirectory.Text = "Virtual directory:";
      // 
      // txtVirtualDirectory
      // 
      this.txtVirtualDirectory.Location = new System.Drawing.Point(130, 107);
      this.txtVirtualDirectory.Name = "txtVirtualDirectory";
      this.txtVirtualDirectory.Size = new System.Drawing.Size(240, 20);
      this.txtVirtualDirectory.TabIndex = 1;
      // 
      // rbWebApiService
      // 
      this.rbWebApiService.AutoSize = true;
      this.rbWebApiService.Checked = true;
      this.rbWebApiService.Location = new System.Drawing.Point(130, 137);
      this.rbWebApiService.Name = "rbWebApiService";
      this.rbWebApiService.TabIndex = 2;
      this.rbWebApiService.TabStop = true;
      this.rbWebApiService.Text = "Web API service";
      // 
      // rbWCFService
      // 
      this.rbWCFService.AutoSize = true;
      this.rbWCFService.Location = new System.Drawing.Point(250, 137);
      this.rbWCFService.Name = "rbWCFService";
      this.rbWCFService.TabIndex = 3;
      this.rbWCFService.Text = "WCF service";
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(214, 172);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 4;
      this.btnOK.Text = "OK";
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(295, 172);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 5;
      this.btnCancel.Text = "Cancel";
      // 
      // frmIISSetup
      // 
      this.AcceptButton = this.btnOK;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(384, 207);
      this.Controls.Add(this.picSetup);
      this.Controls.Add(this.lblWebSite);
      this.Controls.Add(this.cboWebSite);
      this.Controls.Add(this.lblVirtualDirectory);
      this.Controls.Add(this.txtVirtualDirectory);
      this.Controls.Add(this.rbWebApiService);
      this.Controls.Add(this.rbWCFService);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmIISSetup";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Load += new System.EventHandler(this.frmIISSetup_Load);
      ((System.ComponentModel.ISupportInitialize)(this.picSetup)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.PictureBox picSetup;
    private System.Windows.Forms.Label lblWebSite;
    private System.Windows.Forms.ComboBox cboWebSite;
    private System.Windows.Forms.Label lblVirtualDirectory;
    private System.Windows.Forms.TextBox txtVirtualDirectory;
    private System.Windows.Forms.RadioButton rbWebApiService;
    private System.Windows.Forms.RadioButton rbWCFService;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
  }
}
