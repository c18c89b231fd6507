/*
 * Asks for a file path on the server and resolves it against the configured server folder. The
 * caller sets ServerFolder before showing the window, because the Loaded handler reads it. OK
 * closes the window with a true result only after CheckValues has written the resolved path to
 * ServerFilePath.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using CyraNia.SL.Utilities;


namespace CyraNia.SL.ImageEditor
{
    public partial class DlgSaveRemoteFiles : ChildWindow
    {
        #region Global Variables

        /// <summary>
        /// Set only by CheckValues after a successful OK, so read it only after a true dialog
        /// result.
        /// </summary>
        private String m_ServerFilePath;
        private String m_ServerFolder;

        #endregion

        #region Initialization

        public DlgSaveRemoteFiles()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public String ServerFilePath
        {
            set
            {
                m_ServerFilePath = value;
            }
            get
            {
                return m_ServerFilePath;
            }
        }

        public String ServerFolder
        {
            set
            {
                m_ServerFolder = value;
            }
            get
            {
                return m_ServerFolder;
            }
        }

        #endregion

        #region Events

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(ServerFolder))
            {
                tbConfiguredFolder.Text = "No";
                tbConfiguredFolder.Foreground = Helper.GetSolidColorFromHex("#FF920000"); 
            }
            else
            {
                tbConfiguredFolder.Text = "Yes";
                tbConfiguredFolder.Foreground = Helper.GetSolidColorFromHex("#FF009210");
                // Prefilled only when a folder exists, because CheckValues later swaps this prefix
                // for that folder.
                txtServerFilePath.Text = @"..\";
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if(CheckValues())
                this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion

        #region Private Methods

        private Boolean CheckValues()
        {
            String StringToCheck;

            // Every "..\" is removed, so input made only of prefixes, such as "..\..\", counts as
            // empty.
            StringToCheck = txtServerFilePath.Text.Replace(@"..\", "");

            if (StringToCheck == "")
            {
                caServerFilePath.ErrorMessage = "Please insert the file path.";
                caServerFilePath.Show();
                return false;
            }
            else
                ServerFilePath = txtServerFilePath.Text.Replace(@"..\", ServerFolder + @"\");

            return true;
        }

        #endregion 
    }
}
