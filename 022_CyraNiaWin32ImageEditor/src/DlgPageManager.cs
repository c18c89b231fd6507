/*
 * Shows a fixed-size dialog in which the user picks an existing TIF file, an optional page range
 * and, in insert mode, a start page. The caller must set IsInsert before the dialog loads, because
 * the Load handler reads it once to either show the start-page panel or shrink the form. OK runs
 * CheckValues, which copies validated text box values into the backing fields and sets
 * DialogResult to OK only when every check passes. The caller then reads FileName, PageFrom,
 * PageTo and BeginAt. Errors appear beside the offending box through one ErrorProvider, and the
 * three page boxes accept only digit, Enter and Backspace keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using CyraNia.Win32.Controls;

namespace CyraNia.Win32.ImageEditor
{
	[DesignerGenerated()]
	public class DlgPageManager : Form
	{
		public DlgPageManager()
		{
			// Registers this instance in the static weak-reference list before any controls exist.
			// The field resets below repeat the field initializers, so a new dialog always starts
			// with no file, no range and no start page.
			__ENCAddToList(this);
			m_PageCount = 0;
			m_FileName = string.Empty;
			m_PageFrom = -1;
			m_PageTo = -1;
			m_BeginAt = -1;
			m_IsInsert = false;
			InitializeComponent();
			// The conversion from VB dropped the Handles clauses of these handlers.
			Load += DlgPageManager_Load;
			btnOK.Click += OK_Button_Click;
			btnCancel.Click += Cancel_Button_Click;
			btnOpen.Click += btnOpen_Click;
			txtStartPage.KeyPress += OnlyNumbers;
			txtFrom.KeyPress += OnlyNumbers;
			txtTo.KeyPress += OnlyNumbers;
		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				// components holds the ErrorProvider, because it was created with this container,
				// so disposing the container also disposes epPageValues.
				if (disposing && components != null)
					components.Dispose();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		private IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPageManager));
			this.gpMainPanel = new GradientPanel();
			this.gpGridPanel = new GradientPanel();
			this.pnlStartPage = new Panel();
			this.txtStartPage = new TextBox();
			this.lblStartPage = new Label();
			this.txtTo = new TextBox();
			this.lblTo = new Label();
			this.txtFrom = new TextBox();
			this.lblFrom = new Label();
			this.btnOpen = new Button();
			this.txtImageFileName = new TextBox();
			this.lblImageFileName = new Label();
			this.btnCancel = new Button();
			this.btnOK = new Button();
			this.epPageValues = new System.Windows.Forms.ErrorProvider(this.components);
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.gpMainPanel.SuspendLayout();
			this.gpGridPanel.SuspendLayout();
			this.pnlStartPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.epPageValues).BeginInit();
			this.SuspendLayout();
			// 
			// gpMainPanel
			// 
			this.gpMainPanel.BorderColor = System.Drawing.Color.Transparent;
			this.gpMainPanel.Controls.Add(this.gpGridPanel);
			this.gpMainPanel.Controls.Add(this.btnCancel);
			this.gpMainPanel.Controls.Add(this.btnOK);
			this.gpMainPanel.Dock = DockStyle.Fill;
			this.gpMainPanel.GradientEndColor = System.Drawing.Color.FromArgb((int)(((byte)(255))), (int)(((byte)(189))), (int)(((byte)(105))));
			this.gpMainPanel.GradientStartColor = System.Drawing.Color.FromArgb((int)(((byte)(255))), (int)(((byte)(189))), (int)(((byte)(105))));
			this.gpMainPanel.Image = ((System.Drawing.Image)(null));
			this.gpMainPanel.ImageLocation = new System.Drawing.Point(4, 4);
			this.gpMainPanel.Location = new System.Drawing.Point(0, 0);
			this.gpMainPanel.Name = "gpMainPanel";
			this.gpMainPanel.RoundCornerRadius = 1;
			this.gpMainPanel.ShadowOffSet = 0;
			this.gpMainPanel.Size = new System.Drawing.Size(289, 165);
			this.gpMainPanel.TabIndex = 12;
			// 
			// gpGridPanel
			// 
			this.gpGridPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			this.gpGridPanel.BorderColor = System.Drawing.Color.FromArgb((int)(((byte)(105))), (int)(((byte)(144))), (int)(((byte)(255))));
			this.gpGridPanel.Controls.Add(this.pnlStartPage);
			this.gpGridPanel.Controls.Add(this.txtTo);
			this.gpGridPanel.Controls.Add(this.lblTo);
			this.gpGridPanel.Controls.Add(this.txtFrom);
			this.gpGridPanel.Controls.Add(this.lblFrom);
			this.gpGridPanel.Controls.Add(this.btnOpen);
			this.gpGridPanel.Controls.Add(this.txtImageFileName);
			this.gpGridPanel.Controls.Add(this.lblImageFileName);
			this.gpGridPanel.GradientEndColor = System.Drawing.Color.White;
			this.gpGridPanel.GradientStartColor = System.Drawing.Color.White;
			this.gpGridPanel.Image = ((System.Drawing.Image)(null));
			this.gpGridPanel.ImageLocation = new System.Drawing.Point(4, 4);
			this.gpGridPanel.Location = new System.Drawing.Point(4, 3);
			this.gpGridPanel.Name = "gpGridPanel";
			this.gpGridPanel.ShadowOffSet = 0;
			this.gpGridPanel.Size = new System.Drawing.Size(281, 127);
			this.gpGridPanel.TabIndex = 11;
			// 
			// pnlStartPage
			// 
			this.pnlStartPage.Anchor = AnchorStyles.Top;
			this.pnlStartPage.BackColor = System.Drawing.Color.Transparent;
			this.pnlStartPage.Controls.Add(this.txtStartPage);
			this.pnlStartPage.Controls.Add(this.lblStartPage);
			this.pnlStartPage.Location = new System.Drawing.Point(44, 14);
			this.pnlStartPage.Name = "pnlStartPage";
			this.pnlStartPage.Size = new System.Drawing.Size(193, 28);
			this.pnlStartPage.TabIndex = 17;
			this.pnlStartPage.Visible = false;
			// 
			// txtStartPage
			// 
			this.txtStartPage.Location = new System.Drawing.Point(70, 3);
			this.txtStartPage.MaxLength = 3;
			this.txtStartPage.Name = "txtStartPage";
			this.txtStartPage.Size = new System.Drawing.Size(41, 20);
			this.txtStartPage.TabIndex = 1;
			this.txtStartPage.TextAlign = HorizontalAlignment.Center;
			// 
			// lblStartPage
			// 
			this.lblStartPage.AutoSize = true;
			this.lblStartPage.Location = new System.Drawing.Point(8, 6);
			this.lblStartPage.Name = "lblStartPage";
			this.lblStartPage.Size = new System.Drawing.Size(56, 13);
			this.lblStartPage.TabIndex = 0;
			this.lblStartPage.Text = "Start page";
			// 
			// txtTo
			// 
			this.txtTo.Anchor = AnchorStyles.Bottom;
			this.txtTo.Location = new System.Drawing.Point(169, 48);
			this.txtTo.MaxLength = 3;
			this.txtTo.Name = "txtTo";
			this.txtTo.Size = new System.Drawing.Size(45, 20);
			this.txtTo.TabIndex = 16;
			this.txtTo.TextAlign = HorizontalAlignment.Center;
			// 
			// lblTo
			// 
			this.lblTo.Anchor = AnchorStyles.Bottom;
			this.lblTo.AutoSize = true;
			this.lblTo.BackColor = System.Drawing.Color.Transparent;
			this.lblTo.Location = new System.Drawing.Point(145, 51);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(23, 13);
			this.lblTo.TabIndex = 15;
			this.lblTo.Text = "To:";
			// 
			// txtFrom
			// 
			this.txtFrom.Anchor = AnchorStyles.Bottom;
			this.txtFrom.Location = new System.Drawing.Point(69, 48);
			this.txtFrom.MaxLength = 3;
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.Size = new System.Drawing.Size(45, 20);
			this.txtFrom.TabIndex = 14;
			this.txtFrom.TextAlign = HorizontalAlignment.Center;
			// 
			// lblFrom
			// 
			this.lblFrom.Anchor = AnchorStyles.Bottom;
			this.lblFrom.AutoSize = true;
			this.lblFrom.BackColor = System.Drawing.Color.Transparent;
			this.lblFrom.Location = new System.Drawing.Point(35, 51);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(33, 13);
			this.lblFrom.TabIndex = 13;
			this.lblFrom.Text = "From:";
			// 
			// btnOpen
			// 
			this.btnOpen.Anchor = AnchorStyles.Bottom;
			this.btnOpen.BackColor = System.Drawing.Color.Transparent;
			this.btnOpen.Location = new System.Drawing.Point(247, 93);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(26, 20);
			this.btnOpen.TabIndex = 12;
			this.btnOpen.Text = "...";
			this.btnOpen.UseVisualStyleBackColor = false;
			// 
			// txtImageFileName
			// 
			this.txtImageFileName.Anchor = AnchorStyles.Bottom;
			this.txtImageFileName.BackColor = System.Drawing.SystemColors.Window;
			this.txtImageFileName.Location = new System.Drawing.Point(8, 93);
			this.txtImageFileName.Name = "txtImageFileName";
			this.txtImageFileName.ReadOnly = true;
			this.txtImageFileName.Size = new System.Drawing.Size(215, 20);
			this.txtImageFileName.TabIndex = 11;
			// 
			// lblImageFileName
			// 
			this.lblImageFileName.Anchor = AnchorStyles.Bottom;
			this.lblImageFileName.AutoSize = true;
			this.lblImageFileName.BackColor = System.Drawing.Color.Transparent;
			this.lblImageFileName.Location = new System.Drawing.Point(8, 77);
			this.lblImageFileName.Name = "lblImageFileName";
			this.lblImageFileName.Size = new System.Drawing.Size(84, 13);
			this.lblImageFileName.TabIndex = 10;
			this.lblImageFileName.Text = "Image Filename:";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb((int)(((byte)(206))), (int)(((byte)(224))), (int)(((byte)(245))));
			this.btnCancel.Cursor = Cursors.Hand;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb((int)(((byte)(105))), (int)(((byte)(144))), (int)(((byte)(255))));
			this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb((int)(((byte)(105))), (int)(((byte)(144))), (int)(((byte)(210))));
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb((int)(((byte)(174))), (int)(((byte)(203))), (int)(((byte)(239))));
			this.btnCancel.FlatStyle = FlatStyle.Flat;
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb((int)(((byte)(43))), (int)(((byte)(85))), (int)(((byte)(151))));
			this.btnCancel.Location = new System.Drawing.Point(218, 136);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(65, 24);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.FromArgb((int)(((byte)(206))), (int)(((byte)(224))), (int)(((byte)(245))));
			this.btnOK.Cursor = Cursors.Hand;
			this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb((int)(((byte)(105))), (int)(((byte)(144))), (int)(((byte)(255))));
			this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb((int)(((byte)(105))), (int)(((byte)(144))), (int)(((byte)(210))));
			this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb((int)(((byte)(174))), (int)(((byte)(203))), (int)(((byte)(239))));
			this.btnOK.FlatStyle = FlatStyle.Flat;
			this.btnOK.ForeColor = System.Drawing.Color.FromArgb((int)(((byte)(43))), (int)(((byte)(85))), (int)(((byte)(151))));
			this.btnOK.Location = new System.Drawing.Point(147, 136);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(65, 24);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			// 
			// epPageValues
			// 
			this.epPageValues.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this.epPageValues.ContainerControl = this;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "TIF Filename (*.tif)|*.tif";
			this.openFileDialog.Title = "Select a file...";
			// 
			// DlgPageManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(289, 165);
			this.Controls.Add(this.gpMainPanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgPageManager";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.gpMainPanel.ResumeLayout(false);
			this.gpGridPanel.ResumeLayout(false);
			this.gpGridPanel.PerformLayout();
			this.pnlStartPage.ResumeLayout(false);
			this.pnlStartPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.epPageValues).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Each control is reached through a property whose setter is marked Synchronized, so an
		/// assignment takes a lock on this form instance; the getters take no lock.
		/// </summary>
		private GradientPanel _gpMainPanel;

		private GradientPanel gpMainPanel
		{
			[DebuggerNonUserCode()]
			get
			{
				return _gpMainPanel;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gpMainPanel = value;
			}
		}
		private GradientPanel _gpGridPanel;

		private GradientPanel gpGridPanel
		{
			[DebuggerNonUserCode()]
			get
			{
				return _gpGridPanel;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gpGridPanel = value;
			}
		}
		private Panel _pnlStartPage;

		private Panel pnlStartPage
		{
			[DebuggerNonUserCode()]
			get
			{
				return _pnlStartPage;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_pnlStartPage = value;
			}
		}
		private TextBox _txtStartPage;

		private TextBox txtStartPage
		{
			[DebuggerNonUserCode()]
			get
			{
				return _txtStartPage;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtStartPage = value;
			}
		}
		private Label _lblStartPage;

		public virtual Label lblStartPage
		{
			[DebuggerNonUserCode()]
			get
			{
				return _lblStartPage;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblStartPage = value;
			}
		}
		private TextBox _txtTo;

		private TextBox txtTo
		{
			[DebuggerNonUserCode()]
			get
			{
				return _txtTo;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtTo = value;
			}
		}
		private Label _lblTo;

		private Label lblTo
		{
			[DebuggerNonUserCode()]
			get
			{
				return _lblTo;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblTo = value;
			}
		}
		private TextBox _txtFrom;

		private TextBox txtFrom
		{
			[DebuggerNonUserCode()]
			get
			{
				return _txtFrom;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtFrom = value;
			}
		}
		private Label _lblFrom;

		private Label lblFrom
		{
			[DebuggerNonUserCode()]
			get
			{
				return _lblFrom;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFrom = value;
			}
		}
		private Button _btnOpen;

		private Button btnOpen
		{
			[DebuggerNonUserCode()]
			get
			{
				return _btnOpen;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_btnOpen = value;
			}
		}
		private TextBox _txtImageFileName;

		private TextBox txtImageFileName
		{
			[DebuggerNonUserCode()]
			get
			{
				return _txtImageFileName;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtImageFileName = value;
			}
		}
		private Label _lblImageFileName;

		private Label lblImageFileName
		{
			[DebuggerNonUserCode()]
			get
			{
				return _lblImageFileName;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblImageFileName = value;
			}
		}
		private Button _btnCancel;

		private Button btnCancel
		{
			[DebuggerNonUserCode()]
			get
			{
				return _btnCancel;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_btnCancel = value;
			}
		}
		private Button _btnOK;

		private Button btnOK
		{
			[DebuggerNonUserCode()]
			get
			{
				return _btnOK;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_btnOK = value;
			}
		}
		private ErrorProvider _epPageValues;

		private ErrorProvider epPageValues
		{
			[DebuggerNonUserCode()]
			get
			{
				return _epPageValues;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_epPageValues = value;
			}
		}
		private OpenFileDialog _openFileDialog;

		internal virtual OpenFileDialog openFileDialog
		{
			[DebuggerNonUserCode()]
			get
			{
				return _openFileDialog;
			}
			[DebuggerNonUserCode()]
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_openFileDialog = value;
			}
		}
		#region Fields

		/// <summary>
		/// The -1 defaults mean no value has been accepted yet. PageFrom and PageTo are also reset
		/// to -1 when both range boxes are left empty.
		/// </summary>
		private int m_PageCount = 0;
		private string m_FileName = String.Empty;
		private int m_PageFrom = -1;
		private int m_PageTo = -1;
		private int m_BeginAt = -1;
		private bool m_IsInsert = false;

		#endregion

		#region Properties
		#region PageCount

		public int PageCount
		{
			get
			{
				return m_PageCount;
			}
			set
			{
				m_PageCount = value;
			}
		}

		#endregion
		#region FileName

		public string FileName
		{
			get
			{
				return m_FileName;
			}
			set
			{
				m_FileName = value;
			}
		}

		#endregion
		#region PageFrom

		public int PageFrom
		{
			get
			{
				return m_PageFrom;
			}
			set
			{
				m_PageFrom = value;
			}
		}

		#endregion
		#region PageTo

		public int PageTo
		{
			get
			{
				return m_PageTo;
			}
			set
			{
				m_PageTo = value;
			}
		}

		#endregion
		#region BeginAt

		public int BeginAt
		{
			get
			{
				return m_BeginAt;
			}
			set
			{
				m_BeginAt = value;
			}
		}

		#endregion
		#region IsInsert

		/// <summary>
		/// Read only in the Load handler, so changing it after the form has loaded does not alter
		/// the layout; it also decides whether CheckValues requires a start page.
		/// </summary>
		public bool IsInsert
		{
			get
			{
				return m_IsInsert;
			}
			set
			{
				m_IsInsert = value;
			}
		}

		#endregion
		#endregion
		private void DlgPageManager_Load(object sender, EventArgs e)
		{
			if (IsInsert)
			{
				pnlStartPage.Visible = true;
			}
			else
			{
				// With the start-page panel hidden, the form is made shorter. The grid panel is
				// anchored on all sides and its inner controls are anchored to the bottom, so they
				// shift up with the shrunken panel.
				this.Height = 160;
			}
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			// On a failed check DialogResult stays unset, so the dialog remains open with the
			// error icons showing.
			if (CheckValues())
				this.DialogResult = DialogResult.OK;
		}

		private void Cancel_Button_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			openFileDialog.ShowDialog();
			// The return value of ShowDialog is not checked; if the user cancels, the dialog's
			// FileName keeps its earlier value, and the field is only re-assigned when that path
			// names an existing file.
			if (File.Exists(openFileDialog.FileName))
			{
				m_FileName = openFileDialog.FileName;
				txtImageFileName.Text = openFileDialog.FileName;
			}
		}

		private void OnlyNumbers(object sender, KeyPressEventArgs e)
		{

			int iKeyAscii = 0;

			iKeyAscii = Convert.ToInt32(e.KeyChar);

			// Codes 48 to 57 are the digits 0 to 9, 13 is Enter and 8 is Backspace. For example,
			// 'a' (97) is outside the digit range and is neither 13 nor 8, so it becomes 0 and is
			// swallowed, while '5' (53) passes through. With MaxLength 3, typed values run from 0
			// to 999.
			if ((iKeyAscii < 48 || iKeyAscii > 57) & (iKeyAscii != 13 & iKeyAscii != 8))
				iKeyAscii = 0;

			if (iKeyAscii == 0)
				e.Handled = true;
			else
			{
				e.Handled = false;
			}

		}
		private bool CheckValues()
		{
			// The file is checked again here because it may have been removed after it was picked
			// in btnOpen_Click.
			if (string.IsNullOrEmpty(m_FileName) || (!File.Exists(m_FileName)))
			{
				epPageValues.SetError(txtImageFileName, "Please select one image file.");
				return false;
			}

			epPageValues.SetError(txtImageFileName, "");

			if (IsInsert)
			{
				int iBeginAt;
				// In insert mode, an empty or non-numeric start page stops the check before the
				// range is looked at. BeginAt changes only on a successful parse.
				if (!int.TryParse(txtStartPage.Text, out iBeginAt))
				{
					epPageValues.SetError(txtStartPage, "Please insert the start page of the original image.");
					return false;
				}

				BeginAt = iBeginAt;
				epPageValues.SetError(txtStartPage, "");
			}

			// CompareString with false compares the strings by their binary values and returns 0
			// only when they are equal, so this branch means both range boxes are empty. That case
			// is accepted as no range and stores -1 for both.
			if ((Operators.CompareString(txtFrom.Text, "", false) == 0) && (Operators.CompareString(txtTo.Text, "", false) == 0))
			{
				m_PageFrom = -1;
				m_PageTo = -1;
			}
			else if ((Operators.CompareString(txtFrom.Text, "", false) == 0) || (Operators.CompareString(txtTo.Text, "", false) == 0))
			{
				if (Operators.CompareString(txtFrom.Text, "", false) == 0)
					epPageValues.SetError(txtFrom, "Please insert the 'from' value.");
				if (Operators.CompareString(txtTo.Text, "", false) == 0)
					epPageValues.SetError(txtTo, "Please insert the 'to' value.");
				return false;

			}
			else
			{
				int iFrom, iTo;
				// Both boxes are parsed before returning, so a failure in each box shows two
				// errors at once rather than one per click.
				bool bFrom = int.TryParse(txtFrom.Text, out iFrom);
				bool bTo = int.TryParse(txtTo.Text, out iTo);
				if (!bFrom)
					epPageValues.SetError(txtFrom, "Please insert a valid 'from' value.");
				if (!bTo)
					epPageValues.SetError(txtTo, "Please insert a valid 'to' value.");
				if (!bFrom || !bTo)
					return false;
				PageFrom = iFrom;
				PageTo = iTo;
			}

			// The range errors are cleared only on the success path, so icons from an earlier
			// failed attempt stay visible until a check passes.
			epPageValues.SetError(txtFrom, "");
			epPageValues.SetError(txtTo, "");

			return true;
		}

		#region EditAndContinueHelper
		private static List<WeakReference> __ENCList = new List<WeakReference>();
		[DebuggerNonUserCode()]
		private static void __ENCAddToList(object value)
		{
			var typeList = DlgPageManager.__ENCList;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(typeList, ref lockTaken);
				// Once the list is full, it is compacted before adding the new entry. Live
				// references are copied forward over dead ones, the tail is removed, and Capacity
				// is trimmed to Count. For example, with capacity 4 and only entries 1 and 3
				// alive, they move to slots 0 and 1, slots 2 and 3 are removed, and Capacity
				// becomes 2 before the Add grows it again.
				if (DlgPageManager.__ENCList.Count == DlgPageManager.__ENCList.Capacity)
				{
					int index = 0;
					int liveObjectIndex = 0;
					int count = DlgPageManager.__ENCList.Count - 1;
					for (int i = 0; i <= count; i++)
					{
						var wr = (WeakReference)DlgPageManager.__ENCList[i];
						if (wr.IsAlive)
						{
							bool lvIndex1 = liveObjectIndex != index;
							if (lvIndex1)
								DlgPageManager.__ENCList[index] = DlgPageManager.__ENCList[liveObjectIndex];
							checked { index += 1; }
						}
						checked { liveObjectIndex += 1; }
					}
					DlgPageManager.__ENCList.RemoveRange(index, DlgPageManager.__ENCList.Count - index);
					DlgPageManager.__ENCList.Capacity = DlgPageManager.__ENCList.Count;
				}
				// Only a weak reference is stored, so the list does not keep closed dialogs alive;
				// the whole update runs under the lock on the list.
				DlgPageManager.__ENCList.Add(new WeakReference(RuntimeHelpers.GetObjectValue(value)));
			} finally { if (lockTaken) Monitor.Exit(typeList); }
		}
		#endregion
	}
}
