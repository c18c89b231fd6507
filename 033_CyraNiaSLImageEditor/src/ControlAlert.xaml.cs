/*
 * Shows an alert marker that carries an error message in its tooltip. Callers set ErrorMessage,
 * then call Show to reveal the marker and start its animation, and Close to hide it again.
 */
using CyraNia.SL.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CyraNia.SL.ImageEditor
{
	public partial class ControlAlert : UserControl
	{


        string m_ErrorMessage;                        

        #region Public Properties

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }

        #endregion Public Properties

        public ControlAlert()
        {
            InitializeComponent();

        }

        #region Animation Methods

        public void Show()
        {

            ItemInfo.Visibility = Visibility.Visible;
            // The tooltip takes the message as it is now, so a later change to ErrorMessage shows
            // only after Show runs again.
            ToolTipService.SetToolTip(ItemInfo, ErrorMessage);
            ((System.Windows.Media.Animation.Storyboard)Resources["AlertInfoError"]).Begin();
        }

        public void Close()
        {
            ToolTipService.SetToolTip(ItemInfo, "");
            ItemInfo.Visibility = Visibility.Collapsed;
        }
        #endregion Animation Methods

    }
}
