/*
 * Shows a bottom-docked bar that combines a page box and a load-status icon with a label. In the
 * page box, Previous and Next buttons sit around an editable text box. Navigation requests leave
 * only through NavigationChanged. The buttons send NextPage or PreviousPage with a null page.
 * Typing digits and pressing Enter sends Page with a zero-based index. The editor saves and clears
 * its text on focus and restores it on leaving if nothing was typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CyraNia.Win32.Controls
{
    /// <summary>
    /// Represents a StatusBar control that displays the page navigation status, loaded status of document and zoom control.
    /// </summary>
    public class StatusBar : UserControl
    {
        public enum PageNavigation
        {
            PreviousPage,
            NextPage,
            Page
        }
        public enum LoadedStatus
        {
            NotLoaded,
            Loaded
        }
        /// <summary>
        /// Page holds a zero-based index for Page requests and is null for PreviousPage and
        /// NextPage, as the handlers send it.
        /// </summary>
        public delegate void NavigationChangedDelegate(PageNavigation NavigationRequest, int? Page);

        #region Variables

        private IContainer components;
        private GradientPanel pBar;
        private Panel PageBox;
        private TextBox PageBoxEditor;
        private Button btnNextPage;
        private Button btnPreviousPage;
        private Label PageBoxLabel;
        private PictureBox PictureBox1;
        /// <summary>
        /// Holds the editor text saved on focus, so the lost-focus handler can put it back.
        /// </summary>
        string IPageCache = string.Empty;
        int fPageCount;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public StatusBar()
        {
            //Control initialize
            InitializeComponent();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            pBar = new GradientPanel();
            PageBox = new Panel();
            PageBoxEditor = new TextBox();
            PageBoxLabel = new Label();
            btnNextPage = new Button();
            btnPreviousPage = new Button();
            PictureBox1 = new PictureBox();
            pBar.SuspendLayout();
            PageBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PictureBox1)).BeginInit();
            SuspendLayout();
            pBar.BorderColor = Color.FromArgb(105, 144, 255);
            pBar.Controls.Add(PageBox);
            pBar.Controls.Add(PageBoxLabel);
            pBar.Controls.Add(PictureBox1);
            pBar.Dock = DockStyle.Bottom;
            pBar.GradientEndColor = Color.FromArgb(137, 179, 237);
            pBar.GradientStartColor = Color.FromArgb(227, 239, 255);
            pBar.Image = null;
            pBar.ImageLocation = new Point(4, 4);
            pBar.Location = new Point(0, 0);
            pBar.Name = "pBar";
            pBar.RoundCornerRadius = 1;
            pBar.ShadowOffSet = 0;
            pBar.Size = new Size(552, 28);
            pBar.TabIndex = 15;
            PageBox.Anchor = AnchorStyles.Top;
            PageBox.BackColor = Color.Transparent;
            PageBox.Controls.Add(PageBoxEditor);
            PageBox.Controls.Add(btnNextPage);
            PageBox.Controls.Add(btnPreviousPage);
            PageBox.Location = new Point(186, 0);
            PageBox.Name = "PageBox";
            PageBox.Size = new Size(180, 28);
            PageBox.TabIndex = 2;
            PageBoxEditor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            PageBoxEditor.BorderStyle = BorderStyle.FixedSingle;
            PageBoxEditor.Location = new Point(33, 4);
            PageBoxEditor.Name = "PageBoxEditor";
            PageBoxEditor.Size = new Size(114, 20);
            PageBoxEditor.TabIndex = 2;
            PageBoxEditor.TextAlign = HorizontalAlignment.Center;
            PageBoxEditor.GotFocus += (a, e) =>
                                          {
                                              IPageCache = PageBoxEditor.Text;
                                              PageBoxEditor.Text = string.Empty;
                                          };
            PageBoxEditor.KeyDown += pgValue_KeyDown;
            PageBoxEditor.KeyPress += (a, e) =>
                                          {
                                              //check if key is a number
                                              int num = e.KeyChar;
                                              if (num >= 48 && num <= 57 || num == 8 || num == 13)
                                                  e.Handled = false;//excepted key
                                              else
                                                  e.Handled = true;//unexcepted key
                                          };
            PageBoxEditor.LostFocus += pgValue_LostFocus;
            PageBoxLabel.AutoSize = true;
            PageBoxLabel.BackColor = Color.Transparent;
            PageBoxLabel.ForeColor = Color.FromArgb(43, 85, 151);
            PageBoxLabel.Location = new Point(35, 8);
            PageBoxLabel.Name = "PageBoxLabel";
            PageBoxLabel.Size = new Size(63, 13);
            PageBoxLabel.TabIndex = 1;
            PageBoxLabel.Text = "Ready...";
            btnNextPage.Anchor = AnchorStyles.Right;
            btnNextPage.BackColor = Color.FromArgb(223, 236, 255);
            btnNextPage.Cursor = Cursors.Hand;
            btnNextPage.FlatAppearance.BorderColor = Color.FromArgb(43, 85, 151);
            btnNextPage.FlatAppearance.MouseDownBackColor = Color.FromArgb(137, 179, 237);
            btnNextPage.FlatStyle = FlatStyle.Flat;
            btnNextPage.Image = (Image)ButtonImages.Next();
            btnNextPage.Location = new Point(153, 2);
            btnNextPage.Name = "btnNextPage";
            btnNextPage.Size = new Size(24, 24);
            btnNextPage.TabIndex = 1;
            btnNextPage.UseVisualStyleBackColor = false;
            btnNextPage.Click += (a, e) =>
                                     {
                                         if (NavigationChanged != null)
                                             NavigationChanged(PageNavigation.NextPage, null);
                                     };
            btnPreviousPage.Anchor = AnchorStyles.Left;
            btnPreviousPage.BackColor = Color.FromArgb(223, 236, 255);
            btnPreviousPage.Cursor = Cursors.Hand;
            btnPreviousPage.FlatAppearance.BorderColor = Color.FromArgb(43, 85, 151);
            btnPreviousPage.FlatAppearance.MouseDownBackColor = Color.FromArgb(137, 179, 237);
            btnPreviousPage.FlatStyle = FlatStyle.Flat;
            btnPreviousPage.Image = (Image)ButtonImages.Previous();
            btnPreviousPage.Location = new Point(3, 2);
            btnPreviousPage.Name = "btnPreviousPage";
            btnPreviousPage.Size = new Size(24, 24);
            btnPreviousPage.TabIndex = 0;
            btnPreviousPage.UseVisualStyleBackColor = false;
            btnPreviousPage.Click += (a, e) =>
                                         {
                                             if (NavigationChanged != null)
                                                 NavigationChanged(PageNavigation.PreviousPage, null);
                                         };
            PictureBox1.BackColor = Color.Transparent;
            PictureBox1.Image = (Image)ButtonImages.warning();
            PictureBox1.Location = new Point(5, 2);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new Size(24, 24);
            PictureBox1.TabIndex = 0;
            PictureBox1.TabStop = false;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pBar);
            Name = "StatusBar";
            Size = new Size(552, 28);
            pBar.ResumeLayout(false);
            pBar.PerformLayout();
            PageBox.ResumeLayout(false);
            PageBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(PictureBox1)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Set Page lable
        /// </summary>
        /// <param name="SelectedPage"></param>
        public void SetPageStatus(int SelectedPage)
        {
            // SelectedPage is zero-based but shown one-based, and PageCount is read as is, so set
            // it first; with SelectedPage 0 and PageCount 5 the editor reads "Page 1 of 5".
            PageBoxEditor.Text = "Page " + Convert.ToString(SelectedPage + 1) + " of " + PageCount.ToString();
        }

        /// <summary>
        /// Reset status page
        /// </summary>
        public void ClearPageValue()
        {
            // A later SetPageStatus without a new PageCount shows "of 0".
            PageCount = 0;
            PageBoxEditor.Text = string.Empty;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Get or Set total number of pages
        /// </summary>
        public int PageCount
        {
            get { return fPageCount; }
            set { fPageCount = value; }
        }

        #endregion Properties

        /// <summary>
        /// Occurs every navigation request.
        /// </summary>
        [Category("StatusBar")]
        [Description("Occurs every navigation request.")]
        public event NavigationChangedDelegate NavigationChanged = null;

        void pgValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // TryParse guards the conversion, so a digit string too large for an int sends
                // nothing.
                if (!string.IsNullOrEmpty(PageBoxEditor.Text) && IsNumeric(PageBoxEditor.Text) && NavigationChanged != null)
                {
                    // Typed numbers are one-based: entering 3 sends index 2, and 0 sends -1, with
                    // no check against PageCount.
                    NavigationChanged(PageNavigation.Page, Convert.ToInt32(PageBoxEditor.Text) - 1);
                }
                // Moving focus away raises the editor's LostFocus, which restores the cached text
                // when the box is empty.
                PageBox.Focus();
            }
        }

        private void pgValue_LostFocus(object sender, EventArgs e)
        {
            // Only an empty box is restored; typed text stays shown whether or not it was sent.
            if (PageBoxEditor.Text == string.Empty)
                PageBoxEditor.Text = IPageCache;
        }

        private bool IsNumeric(string value)
        {
            int result = 0;
            // The parsed result is discarded; only success matters.
            return int.TryParse(value, out result);
        }

        /// <summary>
        /// Set current loaded status.
        /// </summary>
        /// <param name="ImageLoadedStatus"></param>
        public void SetLoadedStatus(LoadedStatus ImageLoadedStatus)
        {
            // A value outside the two named members matches no case and leaves the icon and label
            // unchanged.
            switch(ImageLoadedStatus)
            {
                case LoadedStatus.NotLoaded:
                    PictureBox1.Image = (Image)ButtonImages.warning();
                    PageBoxLabel.Text = "No image";
                    break;

                case LoadedStatus.Loaded:
                    PictureBox1.Image = (Image)ButtonImages.ok();
                    PageBoxLabel.Text = "Image loaded";
                    break;
            }
        }
    }
}
