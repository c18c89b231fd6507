/*
 * A Silverlight child window that lets the user pick one entry from an array of server files. The
 * caller assigns FolderFiles before the window opens, and the Loaded handler turns each entry into
 * a list row showing an icon and the name plus extension. Each row keeps its entry in Tag, so OK
 * can hand that entry back through SelectedFile and close with DialogResult true. Cancel closes
 * with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Browser;
using System.Windows.Media.Imaging;
using System.Net.NetworkInformation;
using System.Windows.Controls.Primitives;
using CyraNia.SL.Utilities;
using CyraNia.SL.Imaging;


namespace CyraNia.SL.ImageEditor
{
    public partial class DlgRemoteFiles : ChildWindow
    {
        /// <summary>
        /// Read only once, when the window loads, so assigning it after the window is shown does
        /// not refresh the list; null leaves the list empty.
        /// </summary>
        private ServerFolderFiles[] m_FolderFiles;
        private ServerFolderFiles m_SelectedFile;

        public DlgRemoteFiles()
        {
            InitializeComponent();
        }

        public ServerFolderFiles[] FolderFiles
        {
            get { return m_FolderFiles; }
            set { m_FolderFiles = value; }
        }

        public ServerFolderFiles SelectedFile
        {
            get { return m_SelectedFile; }
            private set { m_SelectedFile = value; }
        }

        #region Private Methods

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            LoadRemoteFiles();
        }

        private void LoadRemoteFiles()
        {
            if (this.FolderFiles != null)
            {
                ListBoxItem itemlist = null;

                // One icon is loaded before the loop and shared by every row.
                BitmapImage imageList = Helper.GetResourceImage("Images", "ImgList.png");

                foreach (ServerFolderFiles ServerFolderFile in this.FolderFiles)
                {
                    StackPanel stackpanel = new StackPanel() { Orientation = Orientation.Horizontal };

                    Image image = new Image() { Source = imageList, Margin = new Thickness(5, 0, 10, 0) };

                    TextBlock text = new TextBlock() { 
                        Margin = new Thickness(0, 2, 0, 0), 
                        Text = ServerFolderFile.Name + ServerFolderFile.Extension 
                    };

                    stackpanel.Children.Add(image);
                    stackpanel.Children.Add(text);

                    itemlist = new ListBoxItem();
                    itemlist.Content = stackpanel;
                    itemlist.Cursor = Cursors.Hand;
                    // Storing the entry itself lets OK return it directly instead of matching the
                    // displayed text back to an entry.
                    itemlist.Tag = ServerFolderFile;

                    this.lstRemoteFiles.Items.Add(itemlist);
                }
            }

        }
        #endregion

        #region "Events"
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem currentitem = this.lstRemoteFiles.SelectedItem as ListBoxItem;

            // With no row selected the click does nothing, the dialog stays open and SelectedFile
            // keeps its previous value.
            if (currentitem != null)
            {
                this.SelectedFile = currentitem.Tag as ServerFolderFiles;
                this.DialogResult = true;
            }
            
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion
    }
}
