using System;
using Microsoft.VisualBasic;

namespace CyraNia.Win32.ImageEditor
{

[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
public partial class DlgRGBValue : System.Windows.Forms.Form
{

    // Form overrides dispose to clean up the component list.
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool disposing)
    {
        // base.Dispose runs in the finally block, so the form's own resources are released even if
        // disposing the component list throws.
        try
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    // Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;

    // NOTE: The following procedure is required by the Windows Form Designer
    // It can be modified using the Windows Form Designer.  
    // Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        gpMainPanel = new CyraNia.Win32.Controls.GradientPanel();
        gpGridPanel = new CyraNia.Win32.Controls.GradientPanel();
        lblBlueValue = new System.Windows.Forms.Label();
        lblGreenValue = new System.Windows.Forms.Label();
        lblRedValue = new System.Windows.Forms.Label();
        lblBlueMidValue = new System.Windows.Forms.Label();
        lblBlueMinValue = new System.Windows.Forms.Label();
        lblBlueMaxValue = new System.Windows.Forms.Label();
        lblBlue = new System.Windows.Forms.Label();
        sldBlueValue = new System.Windows.Forms.TrackBar();
        lblGreenMidValue = new System.Windows.Forms.Label();
        lblGreenMinValue = new System.Windows.Forms.Label();
        lblGreenMaxValue = new System.Windows.Forms.Label();
        lblGreen = new System.Windows.Forms.Label();
        sldGreenValue = new System.Windows.Forms.TrackBar();
        lblRedMidValue = new System.Windows.Forms.Label();
        lblRedMinValue = new System.Windows.Forms.Label();
        lblRedMaxValue = new System.Windows.Forms.Label();
        lblRed = new System.Windows.Forms.Label();
        sldRedValue = new System.Windows.Forms.TrackBar();
        btnCancel = new System.Windows.Forms.Button();
        btnOK = new System.Windows.Forms.Button();
        gpMainPanel.SuspendLayout();
        gpGridPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)sldBlueValue).BeginInit();
        ((System.ComponentModel.ISupportInitialize)sldGreenValue).BeginInit();
        ((System.ComponentModel.ISupportInitialize)sldRedValue).BeginInit();
        SuspendLayout();
        // 
        // gpMainPanel
        // 
        gpMainPanel.BorderColor = System.Drawing.Color.Transparent;
        gpMainPanel.Controls.Add(gpGridPanel);
        gpMainPanel.Controls.Add(btnCancel);
        gpMainPanel.Controls.Add(btnOK);
        gpMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        gpMainPanel.GradientEndColor = System.Drawing.Color.FromArgb(255, 189, 105);
        gpMainPanel.GradientStartColor = System.Drawing.Color.FromArgb(255, 189, 105);
        gpMainPanel.Image = null;
        gpMainPanel.ImageLocation = new System.Drawing.Point(4, 4);
        gpMainPanel.Location = new System.Drawing.Point(0, 0);
        gpMainPanel.Name = "gpMainPanel";
        gpMainPanel.RoundCornerRadius = 1;
        gpMainPanel.ShadowOffSet = 0;
        gpMainPanel.Size = new System.Drawing.Size(260, 239);
        gpMainPanel.TabIndex = 18;
        // 
        // gpGridPanel
        // 
        gpGridPanel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        gpGridPanel.BorderColor = System.Drawing.Color.FromArgb(105, 144, 255);
        gpGridPanel.Controls.Add(lblBlueValue);
        gpGridPanel.Controls.Add(lblGreenValue);
        gpGridPanel.Controls.Add(lblRedValue);
        gpGridPanel.Controls.Add(lblBlueMidValue);
        gpGridPanel.Controls.Add(lblBlueMinValue);
        gpGridPanel.Controls.Add(lblBlueMaxValue);
        gpGridPanel.Controls.Add(lblBlue);
        gpGridPanel.Controls.Add(sldBlueValue);
        gpGridPanel.Controls.Add(lblGreenMidValue);
        gpGridPanel.Controls.Add(lblGreenMinValue);
        gpGridPanel.Controls.Add(lblGreenMaxValue);
        gpGridPanel.Controls.Add(lblGreen);
        gpGridPanel.Controls.Add(sldGreenValue);
        gpGridPanel.Controls.Add(lblRedMidValue);
        gpGridPanel.Controls.Add(lblRedMinValue);
        gpGridPanel.Controls.Add(lblRedMaxValue);
        gpGridPanel.Controls.Add(lblRed);
        gpGridPanel.Controls.Add(sldRedValue);
        gpGridPanel.GradientEndColor = System.Drawing.Color.White;
        gpGridPanel.GradientStartColor = System.Drawing.Color.White;
        gpGridPanel.Image = null;
        gpGridPanel.ImageLocation = new System.Drawing.Point(4, 4);
        gpGridPanel.Location = new System.Drawing.Point(4, 3);
        gpGridPanel.Name = "gpGridPanel";
        gpGridPanel.ShadowOffSet = 0;
        gpGridPanel.Size = new System.Drawing.Size(252, 201);
        gpGridPanel.TabIndex = 11;
        // 
        // lblBlueValue
        // 
        lblBlueValue.AutoSize = true;
        lblBlueValue.BackColor = System.Drawing.Color.Transparent;
        lblBlueValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblBlueValue.Location = new System.Drawing.Point(42, 135);
        lblBlueValue.Name = "lblBlueValue";
        lblBlueValue.Size = new System.Drawing.Size(0, 12);
        lblBlueValue.TabIndex = 34;
        // 
        // lblGreenValue
        // 
        lblGreenValue.AutoSize = true;
        lblGreenValue.BackColor = System.Drawing.Color.Transparent;
        lblGreenValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblGreenValue.Location = new System.Drawing.Point(50, 71);
        lblGreenValue.Name = "lblGreenValue";
        lblGreenValue.Size = new System.Drawing.Size(0, 12);
        lblGreenValue.TabIndex = 33;
        // 
        // lblRedValue
        // 
        lblRedValue.AutoSize = true;
        lblRedValue.BackColor = System.Drawing.Color.Transparent;
        lblRedValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblRedValue.Location = new System.Drawing.Point(41, 7);
        lblRedValue.Name = "lblRedValue";
        lblRedValue.Size = new System.Drawing.Size(0, 12);
        lblRedValue.TabIndex = 32;
        // 
        // lblBlueMidValue
        // 
        lblBlueMidValue.AutoSize = true;
        lblBlueMidValue.BackColor = System.Drawing.Color.Transparent;
        lblBlueMidValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblBlueMidValue.Location = new System.Drawing.Point(117, 183);
        lblBlueMidValue.Name = "lblBlueMidValue";
        lblBlueMidValue.Size = new System.Drawing.Size(20, 12);
        lblBlueMidValue.TabIndex = 31;
        lblBlueMidValue.Text = "128";
        // 
        // lblBlueMinValue
        // 
        lblBlueMinValue.AutoSize = true;
        lblBlueMinValue.BackColor = System.Drawing.Color.Transparent;
        lblBlueMinValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblBlueMinValue.Location = new System.Drawing.Point(16, 183);
        lblBlueMinValue.Name = "lblBlueMinValue";
        lblBlueMinValue.Size = new System.Drawing.Size(10, 12);
        lblBlueMinValue.TabIndex = 30;
        lblBlueMinValue.Text = "0";
        // 
        // lblBlueMaxValue
        // 
        lblBlueMaxValue.AutoSize = true;
        lblBlueMaxValue.BackColor = System.Drawing.Color.Transparent;
        lblBlueMaxValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblBlueMaxValue.Location = new System.Drawing.Point(222, 183);
        lblBlueMaxValue.Name = "lblBlueMaxValue";
        lblBlueMaxValue.Size = new System.Drawing.Size(20, 12);
        lblBlueMaxValue.TabIndex = 29;
        lblBlueMaxValue.Text = "255";
        // 
        // lblBlue
        // 
        lblBlue.AutoSize = true;
        lblBlue.BackColor = System.Drawing.Color.Transparent;
        lblBlue.Location = new System.Drawing.Point(10, 134);
        lblBlue.Name = "lblBlue";
        lblBlue.Size = new System.Drawing.Size(31, 13);
        lblBlue.TabIndex = 27;
        lblBlue.Text = "Blue:";
        // 
        // sldBlueValue
        // 
        sldBlueValue.BackColor = System.Drawing.Color.White;
        sldBlueValue.LargeChange = 1;
        sldBlueValue.Location = new System.Drawing.Point(8, 150);
        sldBlueValue.Maximum = 255;
        sldBlueValue.Name = "sldBlueValue";
        sldBlueValue.Size = new System.Drawing.Size(237, 45);
        sldBlueValue.SmallChange = 10;
        sldBlueValue.TabIndex = 28;
        sldBlueValue.TickFrequency = 10;
        sldBlueValue.TickStyle = System.Windows.Forms.TickStyle.Both;
        // 
        // lblGreenMidValue
        // 
        lblGreenMidValue.AutoSize = true;
        lblGreenMidValue.BackColor = System.Drawing.Color.Transparent;
        lblGreenMidValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblGreenMidValue.Location = new System.Drawing.Point(117, 119);
        lblGreenMidValue.Name = "lblGreenMidValue";
        lblGreenMidValue.Size = new System.Drawing.Size(20, 12);
        lblGreenMidValue.TabIndex = 26;
        lblGreenMidValue.Text = "128";
        // 
        // lblGreenMinValue
        // 
        lblGreenMinValue.AutoSize = true;
        lblGreenMinValue.BackColor = System.Drawing.Color.Transparent;
        lblGreenMinValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblGreenMinValue.Location = new System.Drawing.Point(16, 119);
        lblGreenMinValue.Name = "lblGreenMinValue";
        lblGreenMinValue.Size = new System.Drawing.Size(10, 12);
        lblGreenMinValue.TabIndex = 25;
        lblGreenMinValue.Text = "0";
        // 
        // lblGreenMaxValue
        // 
        lblGreenMaxValue.AutoSize = true;
        lblGreenMaxValue.BackColor = System.Drawing.Color.Transparent;
        lblGreenMaxValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblGreenMaxValue.Location = new System.Drawing.Point(222, 119);
        lblGreenMaxValue.Name = "lblGreenMaxValue";
        lblGreenMaxValue.Size = new System.Drawing.Size(20, 12);
        lblGreenMaxValue.TabIndex = 24;
        lblGreenMaxValue.Text = "255";
        // 
        // lblGreen
        // 
        lblGreen.AutoSize = true;
        lblGreen.BackColor = System.Drawing.Color.Transparent;
        lblGreen.Location = new System.Drawing.Point(10, 70);
        lblGreen.Name = "lblGreen";
        lblGreen.Size = new System.Drawing.Size(39, 13);
        lblGreen.TabIndex = 22;
        lblGreen.Text = "Green:";
        // 
        // sldGreenValue
        // 
        sldGreenValue.BackColor = System.Drawing.Color.White;
        sldGreenValue.LargeChange = 1;
        sldGreenValue.Location = new System.Drawing.Point(8, 86);
        sldGreenValue.Maximum = 255;
        sldGreenValue.Name = "sldGreenValue";
        sldGreenValue.Size = new System.Drawing.Size(237, 45);
        sldGreenValue.SmallChange = 10;
        sldGreenValue.TabIndex = 23;
        sldGreenValue.TickFrequency = 10;
        sldGreenValue.TickStyle = System.Windows.Forms.TickStyle.Both;
        // 
        // lblRedMidValue
        // 
        lblRedMidValue.AutoSize = true;
        lblRedMidValue.BackColor = System.Drawing.Color.Transparent;
        lblRedMidValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblRedMidValue.Location = new System.Drawing.Point(117, 55);
        lblRedMidValue.Name = "lblRedMidValue";
        lblRedMidValue.Size = new System.Drawing.Size(20, 12);
        lblRedMidValue.TabIndex = 21;
        lblRedMidValue.Text = "128";
        // 
        // lblRedMinValue
        // 
        lblRedMinValue.AutoSize = true;
        lblRedMinValue.BackColor = System.Drawing.Color.Transparent;
        lblRedMinValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblRedMinValue.Location = new System.Drawing.Point(16, 55);
        lblRedMinValue.Name = "lblRedMinValue";
        lblRedMinValue.Size = new System.Drawing.Size(10, 12);
        lblRedMinValue.TabIndex = 20;
        lblRedMinValue.Text = "0";
        // 
        // lblRedMaxValue
        // 
        lblRedMaxValue.AutoSize = true;
        lblRedMaxValue.BackColor = System.Drawing.Color.Transparent;
        lblRedMaxValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        lblRedMaxValue.Location = new System.Drawing.Point(222, 55);
        lblRedMaxValue.Name = "lblRedMaxValue";
        lblRedMaxValue.Size = new System.Drawing.Size(20, 12);
        lblRedMaxValue.TabIndex = 19;
        lblRedMaxValue.Text = "255";
        // 
        // lblRed
        // 
        lblRed.AutoSize = true;
        lblRed.BackColor = System.Drawing.Color.Transparent;
        lblRed.Location = new System.Drawing.Point(10, 6);
        lblRed.Name = "lblRed";
        lblRed.Size = new System.Drawing.Size(30, 13);
        lblRed.TabIndex = 17;
        lblRed.Text = "Red:";
        // 
        // sldRedValue
        // 
        sldRedValue.BackColor = System.Drawing.Color.White;
        sldRedValue.LargeChange = 1;
        sldRedValue.Location = new System.Drawing.Point(8, 22);
        sldRedValue.Maximum = 255;
        sldRedValue.Name = "sldRedValue";
        sldRedValue.Size = new System.Drawing.Size(237, 45);
        sldRedValue.SmallChange = 10;
        sldRedValue.TabIndex = 18;
        sldRedValue.TickFrequency = 10;
        sldRedValue.TickStyle = System.Windows.Forms.TickStyle.Both;
        // 
        // btnCancel
        // 
        btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        btnCancel.BackColor = System.Drawing.Color.FromArgb(206, 224, 245);
        btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
        btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(105, 144, 255);
        btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(105, 144, 210);
        btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(174, 203, 239);
        btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnCancel.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
        btnCancel.Location = new System.Drawing.Point(189, 210);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(65, 24);
        btnCancel.TabIndex = 10;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = false;
        // 
        // btnOK
        // 
        btnOK.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        btnOK.BackColor = System.Drawing.Color.FromArgb(206, 224, 245);
        btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
        btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(105, 144, 255);
        btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(105, 144, 210);
        btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(174, 203, 239);
        btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnOK.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
        btnOK.Location = new System.Drawing.Point(118, 210);
        btnOK.Name = "btnOK";
        btnOK.Size = new System.Drawing.Size(65, 24);
        btnOK.TabIndex = 9;
        btnOK.Text = "OK";
        btnOK.UseVisualStyleBackColor = false;
        // 
        // DlgRGBValue
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(260, 239);
        Controls.Add(gpMainPanel);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DlgRGBValue";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "RGB Values...";
        gpMainPanel.ResumeLayout(false);
        gpGridPanel.ResumeLayout(false);
        gpGridPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)sldBlueValue).EndInit();
        ((System.ComponentModel.ISupportInitialize)sldGreenValue).EndInit();
        ((System.ComponentModel.ISupportInitialize)sldRedValue).EndInit();
        ResumeLayout(false);
    }
    private CyraNia.Win32.Controls.GradientPanel gpMainPanel;
    private CyraNia.Win32.Controls.GradientPanel gpGridPanel;
    private System.Windows.Forms.Label lblBlueValue;
    private System.Windows.Forms.Label lblGreenValue;
    private System.Windows.Forms.Label lblRedValue;
    private System.Windows.Forms.Label lblBlueMidValue;
    private System.Windows.Forms.Label lblBlueMinValue;
    private System.Windows.Forms.Label lblBlueMaxValue;
    private System.Windows.Forms.Label lblBlue;

    private System.Windows.Forms.TrackBar _sldBlueValue;

    /// <summary>
    /// Assigning this property moves the ValueChanged handler from the previous TrackBar to the new
    /// one, so only the current slider updates this dialog.
    /// </summary>
    private System.Windows.Forms.TrackBar sldBlueValue
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        get
        {
            return _sldBlueValue;
        }
        // Synchronized locks on the form instance, so two assignments cannot interleave their
        // unhook and hook steps.
        [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            // A new delegate for the same method and target compares equal to the one added
            // earlier, so the removal below finds it.
            EventHandler handler = new EventHandler(sldBlueValue_ValueChanged);
            if (_sldBlueValue != null)
            {
                // Unhooking first keeps a replaced slider from still writing into this dialog's
                // values and labels.
                _sldBlueValue.ValueChanged -= handler;
            }

            _sldBlueValue = value;
            if (_sldBlueValue != null)
            {
                _sldBlueValue.ValueChanged += handler;
            }
        }
    }

    private System.Windows.Forms.Label lblGreenMidValue;
    private System.Windows.Forms.Label lblGreenMinValue;
    private System.Windows.Forms.Label lblGreenMaxValue;
    private System.Windows.Forms.Label lblGreen;

    private System.Windows.Forms.TrackBar _sldGreenValue;

    private System.Windows.Forms.TrackBar sldGreenValue
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        get
        {
            return _sldGreenValue;
        }
        [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler handler = new EventHandler(sldGreenValue_ValueChanged);
            if (_sldGreenValue != null)
            {
                _sldGreenValue.ValueChanged -= handler;
            }

            _sldGreenValue = value;
            if (_sldGreenValue != null)
            {
                _sldGreenValue.ValueChanged += handler;
            }
        }
    }

    private System.Windows.Forms.Label lblRedMidValue;
    private System.Windows.Forms.Label lblRedMinValue;
    private System.Windows.Forms.Label lblRedMaxValue;
    private System.Windows.Forms.Label lblRed;

    private System.Windows.Forms.TrackBar _sldRedValue;

    private System.Windows.Forms.TrackBar sldRedValue
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        get
        {
            return _sldRedValue;
        }
        [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler handler = new EventHandler(sldRedValue_ValueChanged);
            if (_sldRedValue != null)
            {
                _sldRedValue.ValueChanged -= handler;
            }

            _sldRedValue = value;
            if (_sldRedValue != null)
            {
                _sldRedValue.ValueChanged += handler;
            }
        }
    }

    private System.Windows.Forms.Button _btnCancel;

    /// <summary>
    /// Same rewiring as the sliders: whichever button is assigned here gets the Click handler.
    /// </summary>
    private System.Windows.Forms.Button btnCancel
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        get
        {
            return _btnCancel;
        }
        [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler handler = new EventHandler(CancelButton_Click);
            if (_btnCancel != null)
            {
                _btnCancel.Click -= handler;
            }

            _btnCancel = value;
            if (_btnCancel != null)
            {
                _btnCancel.Click += handler;
            }
        }
    }

    private System.Windows.Forms.Button _btnOK;

    /// <summary>
    /// The OK button sets DialogResult through OKButton_Click.
    /// </summary>
    private System.Windows.Forms.Button btnOK
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        get
        {
            return _btnOK;
        }
        [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler handler = new EventHandler(OKButton_Click);
            if (_btnOK != null)
            {
                _btnOK.Click -= handler;
            }

            _btnOK = value;
            if (_btnOK != null)
            {
                _btnOK.Click += handler;
            }
        }
    }
}
}
