/*
 * Runs a text search on an ImgEdit control from a child window. Find records the options, clears
 * the found flag, subscribes to the control's TextSearchCompleted event and calls SearchText. Find
 * Next continues through NextTextSeach with the current checkbox options. Results come back
 * through the completion handler, which re-enables a button and reports either no match or a
 * return to the start point. Closing removes both the completion subscription and the Closing
 * handler. ImgEditComponent must be set by the caller, or neither search button does anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CyraNia.SL.Imaging;


namespace CyraNia.SL.ImageEditor
{
    // ImgEdit is the control (CyraNia.SL.Imaging.ImgEdit), not the namespace CyraNia.SL.ImgEdit.
    using ImgEdit = CyraNia.SL.Imaging.ImgEdit;

    public partial class DlgSearchText : ChildWindow
    {
        #region Global Variables

        /// <summary>
        /// Set by the first non-null result of a search and cleared only when Find starts a new
        /// one.
        /// </summary>
        private Boolean m_FoundText;
        private Boolean m_MatchAllWord;
        private Boolean m_MatchCase;
        private Boolean m_SearchUp;
        private String m_SearchValue;
        private ImgEdit m_ImgEditComponent;


        #endregion

        #region Initialization

        public DlgSearchText()
        {
            m_FoundText = false;
            m_MatchAllWord = false;
            m_MatchCase = false;
            m_SearchUp = false;
            m_SearchValue = String.Empty;
            m_ImgEditComponent = null;
            InitializeComponent();
        }

        #endregion

        #region Properties

        public Boolean MatchAllWord
        {
            set
            {
                m_MatchAllWord = value;
            }
            get
            {
                return m_MatchAllWord;
            }
        }

        public Boolean MatchCase
        {
            set
            {
                m_MatchCase = value;
            }
            get
            {
                return m_MatchCase;
            }
        }

        public String SearchValue
        {
            set 
            {
                m_SearchValue = value;
            }
            get 
            { 
                return m_SearchValue; 
            }
        }

        public Boolean SearchUp
        {
            set
            {
                m_SearchUp = value;
            }
            get
            {
                return m_SearchUp;
            }
        } 

        public ImgEdit ImgEditComponent
        {
            set
            {
                m_ImgEditComponent = value;
            }
            get 
            { 
                return m_ImgEditComponent; 
            }
        }

        #endregion

        #region Events

        private void DlgSearchText_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching both handlers means the ImgEdit control no longer calls into this window
            // after it closes.
            this.Closing -= DlgSearchText_Closing;
            if (ImgEditComponent != null)
                ImgEditComponent.TextSearchCompleted -= ImgEditComponent_TextSearchCompleted;
        }

        //Events
        void ImgEditComponent_TextSearchCompleted(object sender, int PagePosition, ICImageWordList Result, bool SearchFinished)
        {
            MessageAlert MsgBox = new MessageAlert();

            // Stays true until Find starts a new search, so Find Next that finds nothing more
            // reports the start point rather than "not found".
            if (Result != null)
                m_FoundText = true;

            // Example: a word absent from every page ends with Result null, the flag false and
            // SearchFinished true. Only Find is re-enabled, and "not found" is shown.
            if (Result == null && !m_FoundText && SearchFinished)
            {
                btnSearch.IsEnabled = true;
                MsgBox.Show("ImgEdit", "The specified text was not found.", MessageAlert.MessageIcon.Information, MessageAlert.MessageButtons.OK);
            }
            else if (Result == null && m_FoundText && SearchFinished)
            {
                btnSearch.IsEnabled = true;
                MsgBox.Show("ImgEdit", "Find reached the start point of the search.", MessageAlert.MessageIcon.Information, MessageAlert.MessageButtons.OK);

            }
            else
                btnNextSearch.IsEnabled = true;
        }

        //Search the specified text thought all the image
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (ImgEditComponent != null && CheckValues())
            {
                SearchValue = txtSearch.Text;
                m_FoundText = false;
                // IsChecked is a nullable Boolean, so each cast throws if a checkbox is left in
                // the indeterminate state.
                MatchAllWord = (Boolean)cbMatchAllWord.IsChecked;
                MatchCase = (Boolean)cbMatchCase.IsChecked;
                SearchUp = (Boolean)cbSearchUp.IsChecked;

                if (ImgEditComponent != null)
                {
                    // Removing before adding leaves exactly one subscription, so repeated Find
                    // clicks do not run the handler several times per result.
                    ImgEditComponent.TextSearchCompleted -= ImgEditComponent_TextSearchCompleted;
                    ImgEditComponent.TextSearchCompleted += ImgEditComponent_TextSearchCompleted;

                    // Both buttons stay disabled until the completion handler re-enables one of
                    // them.
                    btnSearch.IsEnabled = false;
                    btnNextSearch.IsEnabled = false;

                    ImgEditComponent.SearchText(SearchValue, MatchAllWord, MatchCase, SearchUp);
                }
            }
        }

        private void btnNextSearch_Click(object sender, RoutedEventArgs e)
        {
            if (ImgEditComponent != null && CheckValues())
            {
                MatchAllWord = (Boolean)cbMatchAllWord.IsChecked;
                MatchCase = (Boolean)cbMatchCase.IsChecked;
                SearchUp = (Boolean)cbSearchUp.IsChecked;

                // Unlike Find, this neither resets the found flag nor disables the buttons, and it
                // passes no search text; txtSearch is only checked for being non-empty.
                ImgEditComponent.NextTextSeach(MatchAllWord, MatchCase, SearchUp);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion

        #region Private Methods

        private Boolean CheckValues()
        {
            // An empty box sets the message on caSearchValues and blocks the search; a non-empty
            // one closes that alert.
            if (String.IsNullOrEmpty(txtSearch.Text))
            {
                caSearchValues.ErrorMessage = "Please specify a search value.";
                return false;
            }
            else
                caSearchValues.Close();

            return true;
        }

        #endregion
    }
}
