/*
 * Shows an annotation object in a PropertyGrid and, for text and stamp annotations, a second grid
 * for the annotation's font. The caller sets AnnotationObject before showing the form, and the
 * Load handler fills the grids from it. The grids change the object they show, so the dialog hands
 * back no new values; OK and Cancel only set DialogResult. Click handlers are attached when
 * InitializeComponent assigns the buttons through their property setters.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using CyraNia.Win32.Imaging.Annotations;
using CyraNia.Win32.Imaging.Annotations.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
namespace CyraNia.Win32.ImageEditor
{
	[DesignerGenerated()]
	public class DlgAnnotationProperties : Form
	{
		private                                                                                        System.ComponentModel.IContainer components;
		private                                                                                                   CyraNia.Win32.Controls.GradientPanel _gpMainPanel;
		private                                                                                                         CyraNia.Win32.Controls.GradientPanel _gpGridPanel;
		private                                                                                                                System.Windows.Forms.PropertyGrid _pgFontProperties;
		private                                                                                                                            System.Windows.Forms.PropertyGrid _pgAnnotationProperties;
		private                                                                                                                                        System.Windows.Forms.Button _btnCancel;

		private System.Windows.Forms.Button _btnOK;

		CyraNia.Win32.Imaging.Annotations.ICAnnotationObject m_AnnotationObject;
		/// <summary>
		/// Weak references to every instance built, so the list does not keep closed dialogs alive;
		/// it is shared by all instances and guarded by a lock on itself.
		/// </summary>
		private static List<System.WeakReference> __ENCList = new List<System.WeakReference>();
		[DebuggerNonUserCode()]
		public DlgAnnotationProperties() : base()
		{
			// Load is hooked before InitializeComponent, so it is in place before the form can be
			// shown.
			Load += DlgAnnotationProperties_Load;
			__ENCAddToList(this);
			this.InitializeComponent();
		}

		[DebuggerNonUserCode()]
		private static void __ENCAddToList(object value)
		{
			bool lockTaken;
			lockTaken = false;
			try
			{
				// The lockTaken flag lets the finally block release the lock only if it was
				// actually taken.
				System.Threading.Monitor.Enter(__ENCList, ref lockTaken);
				// Dead references are removed only when the next Add would grow the list. For
				// example, with Count and Capacity both 4 and two targets still alive, the live
				// two move to the front, the other two are removed, and Capacity drops to 2 before
				// the Add.
				if (__ENCList.Count == __ENCList.Capacity)
				{
					int newIndex;
					newIndex = 0;
					int i;
					int loopTo;
					loopTo = __ENCList.Count - 1;
					for (i = 0; i <= loopTo; i++)
					{
						if (__ENCList[i].IsAlive)
						{
							if (i != newIndex)
								__ENCList[newIndex] = __ENCList[i];
							newIndex = newIndex + 1;
						}
					}
					__ENCList.RemoveRange(newIndex, __ENCList.Count - newIndex);
					__ENCList.Capacity = __ENCList.Count;
				}
				__ENCList.Add(new System.WeakReference(RuntimeHelpers.GetObjectValue(value)));
			}
			finally
			{
				if (lockTaken)
					System.Threading.Monitor.Exit(__ENCList);
			}
		}
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				// components is never assigned by InitializeComponent, so it can be null here.
				if (disposing && components != null)
					components.Dispose();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAnnotationProperties));
			this.gpMainPanel = new CyraNia.Win32.Controls.GradientPanel();
			this.gpGridPanel = new CyraNia.Win32.Controls.GradientPanel();
			this.pgFontProperties = new System.Windows.Forms.PropertyGrid();
			this.pgAnnotationProperties = new System.Windows.Forms.PropertyGrid();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.gpMainPanel.SuspendLayout();
			this.gpGridPanel.SuspendLayout();
			SuspendLayout();
			//
			//gpMainPanel
			//
			this.gpMainPanel.BorderColor = System.Drawing.Color.Transparent;
			this.gpMainPanel.Controls.Add(this.gpGridPanel);
			this.gpMainPanel.Controls.Add(this.btnCancel);
			this.gpMainPanel.Controls.Add(this.btnOK);
			this.gpMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gpMainPanel.GradientEndColor = System.Drawing.Color.FromArgb(255, 189, 105);
			this.gpMainPanel.GradientStartColor = System.Drawing.Color.FromArgb(255, 189, 105);
			this.gpMainPanel.Image = null;
			this.gpMainPanel.ImageLocation = new System.Drawing.Point(4, 4);
			this.gpMainPanel.Location = new System.Drawing.Point(0, 0);
			this.gpMainPanel.Name = "gpMainPanel";
			this.gpMainPanel.RoundCornerRadius = 1;
			this.gpMainPanel.ShadowOffSet = 0;
			this.gpMainPanel.Size = new System.Drawing.Size(288, 273);
			this.gpMainPanel.TabIndex = 10;
			//
			//gpGridPanel
			//
			this.gpGridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gpGridPanel.BorderColor = System.Drawing.Color.FromArgb(105, 144, 255);
			this.gpGridPanel.Controls.Add(this.pgFontProperties);
			this.gpGridPanel.Controls.Add(this.pgAnnotationProperties);
			this.gpGridPanel.GradientEndColor = System.Drawing.Color.White;
			this.gpGridPanel.GradientStartColor = System.Drawing.Color.White;
			this.gpGridPanel.Image = null;
			this.gpGridPanel.ImageLocation = new System.Drawing.Point(4, 4);
			this.gpGridPanel.Location = new System.Drawing.Point(4, 3);
			this.gpGridPanel.Name = "gpGridPanel";
			this.gpGridPanel.ShadowOffSet = 0;
			this.gpGridPanel.Size = new System.Drawing.Size(280, 235);
			this.gpGridPanel.TabIndex = 11;
			//
			//pgFontProperties
			//
			this.pgFontProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pgFontProperties.HelpBackColor = System.Drawing.Color.White;
			this.pgFontProperties.HelpVisible = false;
			this.pgFontProperties.Location = new System.Drawing.Point(3, 150);
			this.pgFontProperties.Name = "pgFontProperties";
			this.pgFontProperties.Size = new System.Drawing.Size(274, 81);
			this.pgFontProperties.TabIndex = 4;
			this.pgFontProperties.ToolbarVisible = false;
			this.pgFontProperties.Visible = false;
			//
			//pgAnnotationProperties
			//
			this.pgAnnotationProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pgAnnotationProperties.HelpBackColor = System.Drawing.Color.White;
			this.pgAnnotationProperties.HelpVisible = false;
			this.pgAnnotationProperties.Location = new System.Drawing.Point(3, 3);
			this.pgAnnotationProperties.Name = "pgAnnotationProperties";
			this.pgAnnotationProperties.Size = new System.Drawing.Size(274, 228);
			this.pgAnnotationProperties.TabIndex = 3;
			this.pgAnnotationProperties.ToolbarVisible = false;
			//
			//btnCancel
			//
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(206, 224, 245);
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(105, 144, 255);
			this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(105, 144, 210);
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(174, 203, 239);
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
			this.btnCancel.Location = new System.Drawing.Point(217, 244);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(65, 24);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			//
			//btnOK
			//
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(206, 224, 245);
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(105, 144, 255);
			this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(105, 144, 210);
			this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(174, 203, 239);
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
			this.btnOK.Location = new System.Drawing.Point(146, 244);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(65, 24);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			//
			//DlgAnnotationProperties
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(288, 273);
			this.Controls.Add(this.gpMainPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAnnotationProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Annotation Properties...";
			this.gpMainPanel.ResumeLayout(false);
			this.gpGridPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
		private CyraNia.Win32.Controls.GradientPanel gpMainPanel
		{
			[DebuggerNonUserCode()]
			get
			{
				return _gpMainPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				_gpMainPanel = value;
			}
		}
		private CyraNia.Win32.Controls.GradientPanel gpGridPanel
		{
			[DebuggerNonUserCode()]
			get
			{
				return _gpGridPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				_gpGridPanel = value;
			}
		}
		private System.Windows.Forms.PropertyGrid pgFontProperties
		{
			[DebuggerNonUserCode()]
			get
			{
				return _pgFontProperties;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				_pgFontProperties = value;
			}
		}
		private System.Windows.Forms.PropertyGrid pgAnnotationProperties
		{
			[DebuggerNonUserCode()]
			get
			{
				return _pgAnnotationProperties;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				_pgAnnotationProperties = value;
			}
		}
		private System.Windows.Forms.Button btnCancel
		{
			[DebuggerNonUserCode()]
			get
			{
				return _btnCancel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				// Any old button is unhooked and the new one hooked, so replacing the button moves
				// the Click handler with it.
				EventHandler value_Click = CancelButton_Click;
				if (_btnCancel != null)
				{
					_btnCancel.Click -= value_Click;
				}

				_btnCancel = value;
				if (_btnCancel != null)
				{
					_btnCancel.Click += value_Click;
				}
			}
		}
		private System.Windows.Forms.Button btnOK
		{
			[DebuggerNonUserCode()]
			get
			{
				return _btnOK;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			[DebuggerNonUserCode()]
			set
			{
				EventHandler value_Click = OKButton_Click;
				if (_btnOK != null)
				{
					_btnOK.Click -= value_Click;
				}

				_btnOK = value;
				if (_btnOK != null)
				{
					_btnOK.Click += value_Click;
				}
			}
		}

		/// <summary>
		/// Read only in the Load handler, so a value set after the form has loaded does not refresh
		/// the grids.
		/// </summary>
		public ICAnnotationObject AnnotationObject
		{
			get
			{
				return m_AnnotationObject;
			}

			set
			{
				m_AnnotationObject = value;
			}
		}

		private void DlgAnnotationProperties_Load(object sender, EventArgs e)
		{
			// With no object both grids stay empty, and the font grid stays hidden as the designer
			// left it.
			if (AnnotationObject != null)
				LoadAnnotationObject();
		}

		private void LoadAnnotationObject()
		{
			pgAnnotationProperties.SelectedObject = null;
			pgAnnotationProperties.SelectedObject = AnnotationObject;
			ICTextAnnotation TextAnnotation;
			ICStampAnnotation StampAnnotation;
			// Relies on AnnotationObjectType matching the interface the object implements;
			// otherwise the 'as' casts below yield null and reading TextFont throws.
			switch (AnnotationObject.AnnotationObjectType)
			{
				case AnnotationType.TextAnnotation:
				{
					TextAnnotation = AnnotationObject as ICTextAnnotation;
					pgFontProperties.SelectedObject = null;
					pgFontProperties.SelectedObject = TextAnnotation.TextFont;
					pgFontProperties.Visible = true;
					// The main grid starts at y 3, so a height of 145 ends it at 148, just above
					// the font grid at y 150, which is 81 high and ends at 231.
					pgAnnotationProperties.Height = 145;
					break;
				}

				case AnnotationType.StampAnnotation:
				{
					StampAnnotation = AnnotationObject as ICStampAnnotation;
					pgFontProperties.SelectedObject = null;
					pgFontProperties.SelectedObject = StampAnnotation.TextFont;
					pgFontProperties.Visible = true;
					pgAnnotationProperties.Height = 145;
					break;
				}

				default:
				{
					pgFontProperties.Visible = false;
					// A height of 228 takes the grid from y 3 to 231, filling the space the hidden
					// font grid would use.
					pgAnnotationProperties.Height = 228;
					break;
				}
			}
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
			// return this value.
			DialogResult = DialogResult.OK;
		}
		private void CancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
	}
}
