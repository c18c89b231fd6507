// Stand-in for the Silverlight SDK's System.Windows.Controls.ChildWindow (System.Windows.Controls.dll):
// a dialog the host shows over the page. Here it is a WPF Window; setting DialogResult closes it, as in Silverlight.
namespace System.Windows.Controls
{
    public class ChildWindow : Window
    {
        private bool? m_DialogResult;

        public new bool? DialogResult
        {
            get { return m_DialogResult; }
            set
            {
                m_DialogResult = value;
                Close();
            }
        }
    }
}
