/*
 * Edits three colour channels with sliders and shows a live filtered preview of the current page
 * through an ImgEdit instance. The Set methods only store values, and UserControl_Loaded copies
 * them into the red, green and blue sliders, so they take effect only if set before the control
 * loads. The image editor must also be set by then, or no preview is requested. On load the
 * control subscribes to PagePreviewRequested and asks for a preview sized to previewImage. Each
 * reply is decoded into previewImage and the first one also starts a render, after which every
 * slider move re-renders through FilterColor or FilterGamma, as chosen by the filter mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using CyraNia.WPF.Imaging;
using CyraNia.WPF.Utilities;
using System.IO;

namespace CyraNia.WPF.ImageEditor.UserControls
{
    /// <summary>
    /// Interaction logic for ucRGBValuePreview.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class ucRGBValuePreview : UserControl
 
    {
        private MainWindow _MainWindow;
        private CyraNia.WPF.Imaging.ImgEdit m_ImgEdit;
        private FilterMode m_EnumFunction;
        private int m_MinValue = 0;
        private int m_MaxValue;
        private double m_DefaultValue = 0;
        private int m_TickFrequency;
        private bool m_SmallChange = false;
        private bool m_ShowMainTitle = true;
        /// <summary>
        /// Never zero: SetValueScale stores 1 when given 0.
        /// </summary>
        private int _ViewPorSize = 1;
        /// <summary>
        /// Set just before the preview request in UserControl_Loaded and cleared after every
        /// preview reply, so it is true only while that first reply is awaited.
        /// </summary>
        private  bool _isRequestThumbnail = false;
        /// <summary>
        /// Once true, preview replies only refresh the image and no longer start a render, so the
        /// automatic render happens at most once.
        /// </summary>
        private  bool _isLoaded = false;

        public ucRGBValuePreview()
        {
            InitializeComponent();
            Loaded +=new RoutedEventHandler(UserControl_Loaded);

        }

        /// <summary>
        /// Removes the Loaded subscription and, when an image editor is set, the
        /// PagePreviewRequested one; the disposing flag is not read.
        /// </summary>
        internal void DetachHandlers(bool disposing)
        {
            Loaded -= new RoutedEventHandler(UserControl_Loaded);
 
            if (GetImageEditor() != null)
            {
                GetImageEditor().PagePreviewRequested -= new Imaging.ImgEdit.PagePreviewRequestedEventHandler(IE_PagePreviewRequested);
            }
        }
        #region Properties

        public MainWindow GetOwnerWindow()
        {
            return _MainWindow;
        }

        public void SetOwnerWindow(MainWindow value)
        {
            _MainWindow = value;
        }

        public CyraNia.WPF.Imaging.ImgEdit GetImageEditor()
        {
            return m_ImgEdit;
        }

        public void SetImageEditor(CyraNia.WPF.Imaging.ImgEdit value)
        {
            m_ImgEdit = value;
        }

        public FilterMode GetFilterMode()
        {
            return m_EnumFunction;
        }

        public void SetFilterMode(FilterMode value)
        {
            m_EnumFunction = value;
        }

        public bool GetPreviewVisible()
        {
            return m_ShowMainTitle;
        }

        public void SetPreviewVisible(bool value)
        {
            m_ShowMainTitle = value;
        }

        public int GetSliderMinimum()
        {
            return m_MinValue;
        }

        public void SetSliderMinimum(int value)
        {
            m_MinValue = value;
        }

        public int GetSliderMaximum()
        {
            return m_MaxValue;
        }

        public void SetSliderMaximum(int value)
        {
            m_MaxValue = value;
        }

        public double GetSliderValue()
        {
            return m_DefaultValue;
        }

        public void SetSliderValue(double value)
        {
            m_DefaultValue = value;
        }

        public int GetSmallChange()
        {
            return m_TickFrequency;
        }

        public void SetSmallChange(int value)
        {
            m_TickFrequency = value;
        }

        public bool GetWholeNumbers()
        {
            return m_SmallChange;
        }

        public void SetWholeNumbers(bool value)
        {
            m_SmallChange = value;
        }

        public int GetValueScale()
        {
            return _ViewPorSize;
        }

        public void SetValueScale(int value)
        {
            // Zero is replaced by 1, so SetValueScale(0) leaves GetValueScale returning 1.
            if (value != 0)
            {
                _ViewPorSize = value;
            }
            else
            {
                _ViewPorSize = 1;
            }
        }
        #endregion
        
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           // The preview panel is shown only while the flag keeps its default of true or
           // SetPreviewVisible(true) was called.
           previewPanel.Visibility = m_ShowMainTitle ? Visibility.Visible : Visibility.Collapsed;

            // All three sliders receive the same range, start value and small change, so the
            // channels begin equal.
            redSlider.Minimum = GetSliderMinimum();
            redSlider.Maximum = GetSliderMaximum();
            redSlider.Value = GetSliderValue();
            redSlider.SmallChange = GetSmallChange();

            greenSlider.Minimum = GetSliderMinimum();
            greenSlider.Maximum = GetSliderMaximum();
            greenSlider.Value = GetSliderValue();
            greenSlider.SmallChange = GetSmallChange();
           
            blueSlider.Minimum = GetSliderMinimum();
            blueSlider.Maximum = GetSliderMaximum();
          
            blueSlider.Value = GetSliderValue();
            blueSlider.SmallChange = GetSmallChange();

            // Marks the coming reply as the first thumbnail, which IE_PagePreviewRequested checks
            // to decide whether to render.
            _isRequestThumbnail = true;

            if (GetImageEditor()!=null)
            {
                // Subscribing comes before GetImagePagePreview, so a reply raised during that call
                // is still handled.
                GetImageEditor().PagePreviewRequested += new Imaging.ImgEdit.PagePreviewRequestedEventHandler(IE_PagePreviewRequested);
                GetImageEditor().PagePreviewSize  = new System.Windows.Size(previewImage.Width, previewImage.Height);
                GetImageEditor().GetImagePagePreview();
            }
           
        }
        private void sValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as System.Windows.Controls.Slider;
            // The label name is the slider name with "Slider" replaced by "Label" (redSlider,
            // redLabel). With no matching label the text stays as it is, but the preview still
            // renders.
            Label label = Helper.FindChildElement<Label>(previewPanel, slider.Name.Replace("Slider", "Label"));
            float Value=0;
            if (label != null)
            {

                if (GetWholeNumbers())
                {

                   // Convert.ToInt32 rounds to nearest with ties to even, so a slider at 2.5 shows
                   // 2 and at 3.5 shows 4.
                   Value = System.Convert.ToInt32(slider.Value);

                   if (label != null)
                        label.Content = System.Convert.ToInt32(Value).ToString();
                }
                else
                {
                   Value = (float)slider.Value ;   
                    if (label != null)
                        label.Content = string.Format("{0:}", ((float)Value).ToString());
                }
                 
            }
             
            RenderPreview(true);
             
        }

        void IE_PagePreviewRequested(object sender, ImageRequestedEventArgs e)
        {
            // With CacheOption OnLoad the bitmap reads the whole stream during EndInit, so the
            // stream can be disposed when the using block ends.
            using (MemoryStream strm = new MemoryStream(e.ImageByteArray))
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = strm;
                bitmap.EndInit();
                this.previewImage.Source = bitmap;
            }
          
            // The first reply renders when the preview panel is hidden or the thumbnail request is
            // pending; after _isLoaded is set no later reply renders from here.
            if ((!m_ShowMainTitle || _isRequestThumbnail) && !_isLoaded)
            {
                _isLoaded = true;
                RenderPreview(true);
            }
            _isRequestThumbnail = false;
        }

        /// <summary>
        /// Sends the current slider values to the image editor, which must be set; filter modes
        /// other than Color and Gamma do nothing.
        /// </summary>
        void RenderPreview(bool IsRenderPredefined = true)
        {
          
            switch (GetFilterMode())
            {
                case FilterMode.Color:
                    // Color mode truncates each slider value to int, e.g. 12.7 becomes 12.
                    GetImageEditor().FilterColor((int)redSlider.Value, (int)greenSlider.Value, (int)blueSlider.Value, IsRenderPredefined);
                    break;
                case FilterMode.Gamma:
                    // Gamma mode divides each slider value by 10, e.g. a slider at 15 gives 1.5.
                    GetImageEditor().FilterGamma(((float)redSlider.Value / 10), ((float)greenSlider.Value / 10), ((float)blueSlider.Value / 10), IsRenderPredefined);

                    break; 
                default:
                    break;
            }
        }

        /// <summary>
        /// Renders with the flag false and the current slider values, then calls the owner window's
        /// RenderFinal, so SetOwnerWindow must have been called.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            RenderPreview(false);
            GetOwnerWindow().RenderFinal(false, 0, 0);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Calls only the owner window's RenderFinal, with no preview render first.
            GetOwnerWindow().RenderFinal(false, 0, 0);
        }

    }
}
