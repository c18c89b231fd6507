using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.IO;

namespace CyraNia.WPF.ImageEditor
{
    public partial class DlgPageManager : Window
    {
        // construckter
        public DlgPageManager()
        {
            // set defaulf value
            m_ImageFileName = null;
            // -1 means not set; for PageFrom and PageTo it means the whole file is taken.
            m_PageFrom = -1 ;
            m_PageTo = -1;
            m_BeginAt = -1;
            m_IsInsert = false;

            // inizialize
            InitializeComponent();
        }

        #region Public members

        public string ImageFileName
        {
            get { return m_ImageFileName; }
            set { m_ImageFileName = value; }
        }
        private string m_ImageFileName;

        public int PageFrom
        {
            get { return m_PageFrom; }
            set { m_PageFrom = value; }
        }
        private int m_PageFrom;

        public int PageTo
        {
            get { return m_PageTo; }
            set { m_PageTo = value; }
        }
        private int m_PageTo;

        public int BeginAt
        {
            get { return m_BeginAt; }
            set { m_BeginAt = value; }
        }
        private int m_BeginAt;

        public bool IsInsert
        {
            get { return m_IsInsert; }
            set { m_IsInsert = value; }
        }
        private bool m_IsInsert;
        #endregion
        #region DlgPageManager event handler

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The start page box is disabled in XAML, so IsInsert must be set before the window
            // loads for the box to become editable.
            if (IsInsert)
            {
                this.txtStartPage.IsEnabled = true;
            }

        }

        #endregion
        #region Open button event handler


        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            bool? dlgResult;
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Multiselect = false;
            ofd.Filter = "Supported Image Files |*.tif;*.tiff;";

            dlgResult = ofd.ShowDialog();
            // A null result converts to false, so closing the dialog without a choice keeps the
            // file picked before.
            if (Convert.ToBoolean(dlgResult))
            {
                this.txtImageFileName.Text = ofd.FileName;
                this.m_ImageFileName = ofd.FileName;
            }
        }
        #endregion

        #region OK, Cancel button event handler
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set only when the checks pass, so invalid input keeps the dialog
            // open.
            if (CheckValues())
            {
                this.DialogResult = true;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion

        #region private methods

        // allow only numbers pressed on keyboard in the textboxes
        private void OnlyNumbers(object sender, System.Windows.Input.KeyEventArgs e)
        {
            Key key = e.Key;
            // This runs on PreviewKeyDown, where marking a key handled drops it. Only top-row
            // digits and Backspace pass; numpad digits, Delete, arrows and Tab are dropped too.
            if ((key >= Key.D0 && key <= Key.D9) || // between numbers
                (key == Key.Back)) // backspace
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            return;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so later alerts keep whatever state
        /// they had. A file chosen earlier must still exist when OK is pressed.
        /// </summary>
        private bool CheckValues()
        {

            // first check if we have selected a file name
            if (string.IsNullOrEmpty(this.m_ImageFileName) ||
                File.Exists(this.m_ImageFileName) == false )
            {
                // error alert to say that we have to select a file
                caImageFileName.ErrorMessage = "Please select one image file.";
                // showing the alert
                caImageFileName.Show();
                // fail the check
                return false;
            }
            else
            {
                // instead hiding it
                caImageFileName.Close();
            }

            // if is insert check if we have an inizialized value
            if (this.IsInsert)
            {
                if (this.txtStartPage.Text == "")
                {
                    // error alert to say that we have to insert the start page
                    caStartPage.ErrorMessage = "Please insert the start page of the original image.";
                    // showing the alert
                    caStartPage.Show();
                    // fail the check
                    return false;
                }
                else
                {
                    // BeginAt is written before the range check, so it keeps this value even if
                    // that check then fails.
                    this.BeginAt = Convert.ToInt32(txtStartPage.Text);
                    // instead hiding it
                    caStartPage.Close();
                }
            }

            // then check if we have selected values in the textbox from or to
            if (this.txtFrom.Text == "" && this.txtTo.Text == "")
            {
                // we are going to copy all the image
                this.m_PageFrom = -1;
                // Both boxes empty gives -1/-1, which means the whole file.
                this.m_PageTo = -1;
            }
            // instead controll if only one of the two is null
            else if (this.txtFrom.Text == "" || this.txtTo.Text == "")
            {
                // show the alert for "from"
                if (this.txtFrom.Text == "")
                {
                    caFrom.ErrorMessage = "Please insert the 'from' value.";
                    caFrom.Show();
                }
                // show the alert for "to"
                if (this.txtTo.Text == "")
                {
                    caTo.ErrorMessage = "Please insert the 'to' value.";
                    caTo.Show();
                }
                // fail the check
                return false;
            }
            // then copy the selected "from" and "to"
            else
            {
                // copy the values
                int pageFrom, pageTo;
                bool fromOk = int.TryParse(this.txtFrom.Text, out pageFrom);
                bool toOk = int.TryParse(this.txtTo.Text, out pageTo);
                if (!fromOk)
                {
                    caFrom.ErrorMessage = "Please insert a valid 'from' value.";
                    caFrom.Show();
                }
                if (!toOk)
                {
                    caTo.ErrorMessage = "Please insert a valid 'to' value.";
                    caTo.Show();
                }
                if (!fromOk || !toOk)
                {
                    return false;
                }
                this.PageFrom = pageFrom;
                // Text that is not a valid Int32 shows an alert instead of being copied.
                this.PageTo = pageTo;
            }


            // instead hiding all the alert
            caFrom.Close();
            // This is reached only when the range is complete or empty, so stale From or To alerts
            // are cleared only here.
            caTo.Close();

            // done
            return true;

        }
        #endregion
    }
}
