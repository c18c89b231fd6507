/*
 * A modal dialog that collects a TIFF file and page numbers for a page operation on an image, then
 * checks them when OK is pressed. Picking a file opens a read stream that stays in
 * ImageFileStream. PageCount and IsInsert are only read by the dialog, so they must be set before
 * it is shown. CheckValues fills BeginAt, PageFrom and PageTo, and sets DialogResult to true only
 * if every check passes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.VisualBasic.CompilerServices;
using OpenFileDialog = System.Windows.Controls.OpenFileDialog;

namespace CyraNia.SL.ImageEditor
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [System.ComponentModel.DesignTimeVisible(false)]
	public partial class DlgPageManager : ChildWindow
    {
        public DlgPageManager()
        {
            m_ImageFileStream = null;
            // -1 means "not set". PageFrom and PageTo keep this value when both range boxes are
            // left empty.
            m_PageCount = -1;
            m_PageFrom = -1;
            m_PageTo = -1;
            m_BeginAt = -1;
            m_IsInsert = false;

            this.InitializeComponent();
        }

        /// <summary>
        /// Opened by btnOpen_Click and handed out through ImageFileStream. The dialog never closes
        /// or disposes it.
        /// </summary>
        private FileStream m_ImageFileStream;
        private int m_PageCount;
        private int m_PageFrom;
        private int m_PageTo;
        private int m_BeginAt;
        private bool m_IsInsert;

        /// <summary>
        /// Gets or sets the image file stream.
        /// </summary>
        /// <value>The image file stream.</value>
        public FileStream ImageFileStream
        {
            get
            {
                return m_ImageFileStream;
            }
            set
            {
                m_ImageFileStream = value;
            }
        }

        /// <summary>
        /// Gets or sets the page count.
        /// </summary>
        /// <value>The page count.</value>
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

        /// <summary>
        /// Gets or sets the page from.
        /// </summary>
        /// <value>The page from.</value>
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

        /// <summary>
        /// Gets or sets the page to.
        /// </summary>
        /// <value>The page to.</value>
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

        /// <summary>
        /// Gets or sets the begin at.
        /// </summary>
        /// <value>The begin at.</value>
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

        /// <summary>
        /// Gets or sets a value indicating whether this instance is insert.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is insert; otherwise, <c>false</c>.
        /// </value>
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

        /// <summary>
        /// The start page box is only switched on here, never off, and only in insert mode.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsInsert)
                txtStartPage.IsEnabled = true;
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            var fd = new OpenFileDialog();
            fd.Multiselect = false;
            // Only .tif and .tiff files are listed.
            fd.Filter = "Supported Image Files |*.tif;*.tiff;";
            bool? Result = fd.ShowDialog();
            // Convert.ToBoolean turns a null result into false, so closing the picker counts as a
            // cancel and keeps any earlier stream.
            if (Convert.ToBoolean(Result) == true)
            {
                txtImageFileName.Text = fd.File.Name;
                m_ImageFileStream = fd.File.OpenRead();
            }
        }

        /// <summary>
        /// When a check fails, DialogResult is left unset and the window stays open with its alerts
        /// showing.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (CheckValues() == true)
                this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Setting Handled to true stops the key from reaching the box. Text can still get in
        /// without a key press, for example by pasting, so CheckValues parses every field again.
        /// </summary>
        private void OnlyNumbers(object sender, KeyEventArgs e)
        {
            // Allow only numbers, Backspace and Enter 

            int KeyAscii = 0;

            // Determine which key was pressed 
            KeyAscii = e.PlatformKeyCode;

            // Test for valid characters, 48 - 57 are ascii codes 
            // for 0 - 9's, 13 is Enter and 8 is a backspace 

            if ((KeyAscii < 48 || KeyAscii > 57) && KeyAscii != 13 && KeyAscii != 8)
                KeyAscii = 0;

            // For example, code 53 ('5') passes. Code 65 is outside 48–57 and is neither 13 nor 8,
            // so it is set to 0 and blocked.
            if (KeyAscii == 0)
                e.Handled = true;
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Checks run in order: the file, then the start page (insert mode only), then the page
        /// range. The first failure shows its alert and returns false. An alert is closed once its
        /// own field has passed.
        /// </summary>
        private bool CheckValues()
        {
            // A zero-length file fails the same way as no file.
            if (m_ImageFileStream == null || m_ImageFileStream.Length <= 0L)
            {
                caImageFileName.ErrorMessage = "Please select one image.";
                caImageFileName.Show();
                return false;
            }
            {
                caImageFileName.Close();
            }

            if (IsInsert)
            {
                if (Operators.CompareString(txtStartPage.Text, "", false) == 0)
                {
                    caStartPage.ErrorMessage = "Please insert the start page of the original image.";
                    caStartPage.Show();
                    return false;
                }

                // Typed pages count from 1 and are stored from 0, so an entry of 1 gives BeginAt
                // 0. Text that is not a whole number is refused with an alert.
                int startPage;
                if (!int.TryParse(txtStartPage.Text, out startPage))
                {
                    caStartPage.ErrorMessage = "The start page must be a number.";
                    caStartPage.Show();
                    return false;
                }
                // The 0-based BeginAt is compared with the page count, so a value equal to
                // PageCount passes. With PageCount 5, typing 6 gives 5 and is accepted, but typing
                // 7 gives 6 and is refused. BeginAt is written even when the value is refused. If
                // PageCount keeps its default of -1, every start page is refused.
                BeginAt = checked(startPage - 1);
                if (BeginAt < 0)
                {
                    caStartPage.ErrorMessage = "The start page must be higher than zero.";
                    caStartPage.Show();
                    return false;
                }
                else if (BeginAt > PageCount)
                {
                    caStartPage.ErrorMessage = "The start page must be less than the total page count of the original image.";
                    caStartPage.Show();
                    return false;
                }
                else
                {
                    caStartPage.Close();
                }
            }

            // Leaving both boxes empty is valid and means no range was given.
            if (Operators.CompareString(txtFrom.Text, "", false) == 0 && Operators.CompareString(txtTo.Text, "", false) == 0)
            {
                m_PageFrom = -1;
                m_PageTo = -1;
            }
            else if (Operators.CompareString(txtFrom.Text, "", false) == 0 || Operators.CompareString(txtTo.Text, "", false) == 0)
            {
                // Only one box is empty in this branch, so only its alert is shown. The alert of
                // the filled box is left as it was.
                if (Operators.CompareString(txtFrom.Text, "", false) == 0)
                {
                    caFrom.ErrorMessage = "Please insert the 'from' value.";
                    caFrom.Show();
                }

                if (Operators.CompareString(txtTo.Text, "", false) == 0)
                {
                    caTo.ErrorMessage = "Please insert the 'to' value.";
                    caTo.Show();
                }
                return false;
            }
            else
            {
                int pageFrom, pageTo;
                if (!int.TryParse(txtFrom.Text, out pageFrom))
                {
                    caFrom.ErrorMessage = "The from page must be a number.";
                    caFrom.Show();
                    return false;
                }
                if (!int.TryParse(txtTo.Text, out pageTo))
                {
                    caTo.ErrorMessage = "The to page must be a number.";
                    caTo.Show();
                    return false;
                }
                // For example, typing 2 and 4 gives PageFrom 1 and PageTo 3. Equal values, which
                // mean a single page, are allowed, and nothing checks the range against PageCount.
                PageFrom = checked(pageFrom - 1);
                PageTo = checked(pageTo - 1);
                if (PageFrom < 0)
                {
                    caFrom.ErrorMessage = "The from page must be higher than zero.";
                    caFrom.Show();
                    return false;
                }
                else if (PageTo < 0)
                {
                    caTo.ErrorMessage = "The to page must be higher than zero.";
                    caTo.Show();
                    return false;
                }
                else if (PageFrom > PageTo)
                {
                    caFrom.ErrorMessage = "The 'from page' value must be less than the 'to page' value.";
                    caFrom.Show();
                    return false;
                }
            }

            {
                // The range alerts are only closed once every check has passed, so on an earlier
                // failure an alert from a previous attempt can stay visible.
                caFrom.Close();
                caTo.Close();
            }
            return true;
        }
    }
}
