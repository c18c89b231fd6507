// Stand-in for Silverlight's System.Windows.Controls.OpenFileDialog, whose File is a FileInfo;
// it hands on to WPF's Microsoft.Win32.OpenFileDialog.
using System.IO;

namespace System.Windows.Controls
{
    public sealed class OpenFileDialog
    {
        private readonly Microsoft.Win32.OpenFileDialog m_Dialog = new Microsoft.Win32.OpenFileDialog();

        public bool Multiselect
        {
            get { return m_Dialog.Multiselect; }
            set { m_Dialog.Multiselect = value; }
        }

        public string Filter
        {
            get { return m_Dialog.Filter; }
            set { m_Dialog.Filter = value; }
        }

        public FileInfo File
        {
            get { return string.IsNullOrEmpty(m_Dialog.FileName) ? null : new FileInfo(m_Dialog.FileName); }
        }

        public bool? ShowDialog()
        {
            return m_Dialog.ShowDialog();
        }
    }
}
