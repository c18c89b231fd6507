/*
 * Lets the user pick an image file and optionally a single page number and a page range, then
 * validates them before closing with a true result. The caller sets the page count and single-page
 * mode before showing the dialog: Window_Loaded enables the page box from that mode, and the page
 * check compares against that count. Validation opens the chosen file with ImgEdit to count its
 * pages. It then converts the typed 1-based numbers to 0-based indexes and stores them, and the
 * caller reads them back through the getters.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Convert = System.Convert;

namespace CyraNia.WPF.ImageEditor
{
    using static ResourceStrings;
    #region DlgPageManager
    public sealed partial class DlgPageManager : Window
    {
        #region Fields

        /// <summary>
        /// Changes only through SetFilePath or the browse button. Validation reads this field, not
        /// the text in FilePathBox.
        /// </summary>
        private string _strFile = null;
        private int _iPageCnt = 0;
        /// <summary>
        /// A value of -1 in both range fields means no range was given. OnCheckInputData resets
        /// them to -1 when both range boxes are empty.
        /// </summary>
        private int _iFrom = -1;
        private int _iTo = -1;
        private int _iInsert = -1;
        private bool _bNeedInsert = false;

        #endregion

        #region Constructor

        public DlgPageManager()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods Float

        public int GetPageCount()
        {
            return _iPageCnt;
        }

        public void SetPageCount(int pageCnt)
        {
            _iPageCnt = pageCnt;
        }

        public string GetFilePath()
        {
            return _strFile;
        }

        public void SetFilePath(string strName)
        {
            _strFile =  strName;
        }

        public int GetRangeStart()
        {
            return _iFrom;
        }

        public void SetRangeStart(int iPge)
        {
            _iFrom = iPge;
        }

        public int GetRangeEnd()
        {
            return _iTo;
        }

        public void SetRangeEnd(int iPage)
        {
            _iTo = iPage;
        }

        public int GetPageIndex()
        {
            return _iInsert;
        }

        public void SetPageIndex(int iPage)
        {
            _iInsert = iPage;
        }

        public bool GetSinglePageMode()
        {
            return _bNeedInsert;
        }

        public void SetSinglePageMode(bool bNeed)
        {
            _bNeedInsert = bNeed;
        }

        #endregion

        #region Algorithm

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: the file exists, the file has
        /// pages, the page number (in single-page mode only), then the range. Each failure shows
        /// the alert next to the offending field and returns false.
        /// </summary>
        private bool OnCheckInputData()
        {
            if (string.IsNullOrEmpty(_strFile) || !System.IO.File.Exists(_strFile))
            {
                FilePathAlert.ShowInfo(strMessFiles[200]);
                FilePathAlert.Visibility = Visibility.Visible;
                return false;
            }
            else
            {
                FilePathAlert.Visibility = Visibility.Hidden;
                // The editor is created only to read the page count, and it is closed and disposed
                // before any further check.
                CyraNia.WPF.Imaging.ImgEdit img = new CyraNia.WPF.Imaging.ImgEdit();
                img.ImageFilePath = _strFile;
                img.Load();
                int iPages = img.PageCount;
                img.Close();
                img.Dispose();

                if (0 == iPages)
                {
                    FilePathAlert.ShowInfo(strMessFiles[193]);
                    FilePathAlert.Visibility = Visibility.Visible;
                    return false;
                }

                if (GetSinglePageMode())
                {
                    if (PageNumberBox.Text == string.Empty)
                    {
                        PageNumberAlert.ShowInfo(strMessFiles[192]);
                        PageNumberAlert.Visibility = Visibility.Visible;
                        return false;
                    }
                    else
                    {
                        int iPage;
                        if (!int.TryParse(PageNumberBox.Text, out iPage))
                        {
                            PageNumberAlert.ShowInfo(strMessFiles[190]);
                            PageNumberAlert.Visibility = Visibility.Visible;
                            return false;
                        }
                        // The box is 1-based and the stored index is 0-based. Typing 1 stores 0,
                        // and typing 0 stores -1, which the next check rejects.
                        SetPageIndex(iPage - 1);
                    }

                    if (GetPageIndex() < 0)
                    {
                        PageNumberAlert.ShowInfo(strMessFiles[191]);
                        PageNumberAlert.Visibility = Visibility.Visible;
                        return false;
                    }

                    // Compared with the count given through SetPageCount, not the one just read
                    // from the file. With a count of 5, typing 6 stores 5 and passes, while typing
                    // 7 stores 6 and is rejected.
                    if (GetPageIndex() > GetPageCount())
                    {
                        PageNumberAlert.ShowInfo(strMessFiles[190]);
                        PageNumberAlert.Visibility = Visibility.Visible;
                        return false;
                    }

                    PageNumberAlert.Visibility = Visibility.Hidden;
                }

                if (RangeStartBox.Text == string.Empty && RangeEndBox.Text == string.Empty)
                {
                    _iFrom = -1;
                    _iTo = -1;
                }
                else 
                {
                    // When only one end is filled, the alert is shown for the empty end and the
                    // range is rejected.
                    if ((RangeStartBox.Text == string.Empty || RangeEndBox.Text == string.Empty))
                    {
                        if(RangeStartBox.Text == string.Empty)
                        {
                            RangeStartAlert.ShowInfo(strMessFiles[196]);
                            RangeStartAlert.Visibility = Visibility.Visible;
                        }
                        if (RangeEndBox.Text == string.Empty)
                        {
                            RangeEndAlert.ShowInfo(strMessFiles[197]);
                            RangeEndAlert.Visibility = Visibility.Visible;
                        }

                        return false;
                    }
                    
                    int iStart, iEnd;
                    if (!int.TryParse(RangeStartBox.Text, out iStart))
                    {
                        RangeStartAlert.ShowInfo(strMessFiles[195]);
                        RangeStartAlert.Visibility = Visibility.Visible;
                        return false;
                    }
                    if (!int.TryParse(RangeEndBox.Text, out iEnd))
                    {
                        RangeEndAlert.ShowInfo(strMessFiles[194]);
                        RangeEndAlert.Visibility = Visibility.Visible;
                        return false;
                    }
                    // Converted to 0-based like the page number, so a range of 2 to 4 stores 1 and
                    // 3. An equal start and end is allowed; a start after the end is not.
                    SetRangeStart(iStart - 1);
                    SetRangeEnd(iEnd - 1);

                    if (GetRangeStart() < 0)
                    {
                        RangeStartAlert.ShowInfo(strMessFiles[195]);
                        RangeStartAlert.Visibility = Visibility.Visible;
                        return false;
                    }

                    if (GetRangeEnd() < 0)
                    {
                        RangeEndAlert.ShowInfo(strMessFiles[194]);
                        RangeEndAlert.Visibility = Visibility.Visible;
                        return false;
                    }

                    if (GetRangeStart() > GetRangeEnd())
                    {
                        RangeStartAlert.ShowInfo(strMessFiles[196]);
                        RangeStartAlert.Visibility = Visibility.Visible;
                        return false;
                    }
                }

                // Alerts left over from earlier failed attempts are hidden only once every check
                // passes.
                RangeStartAlert.Visibility = Visibility.Hidden;
                RangeEndAlert.Visibility = Visibility.Hidden;
                return true;
            }
        }

        #endregion

        #region Handlers

        private void btnOpenInFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog savefile = new OpenFileDialog();
            savefile.Multiselect = false;
            savefile.Filter = strFilter[6];

            var result = savefile.ShowDialog();
            // ShowDialog returns a nullable bool, and Convert.ToBoolean turns a null result into
            // false. Only a confirmed choice updates the path.
            if (Convert.ToBoolean(result))
            {
                FilePathBox.Text = savefile.FileName;
                _strFile = savefile.FileName;
            }     
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckInputData())
            { 
                DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Same filter as in the resize dialog: only top-row digits and Backspace get through.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.Back)
                e.Handled = false;
            else
                e.Handled = true;
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // SetSinglePageMode must be called before the window loads for the page box to be
            // enabled here.
            if(GetSinglePageMode())
                PageNumberBox.IsEnabled = true;  
        }

        #endregion
    }
    #endregion
}
