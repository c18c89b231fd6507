partial class CropForm
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.SuspendLayout();
        // 
        // CropForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(800, 600);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "CropForm";
        this.Opacity = 0.3D;
        this.ShowInTaskbar = false;
        this.TopMost = true;
        this.ResumeLayout(false);
    }
}
