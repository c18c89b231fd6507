using System;
using System.Windows.Forms;

namespace CyraNia.ScanEngine
{
    public class WinFormsWindowMessageHook : IWindowsMessageHook, IMessageFilter
    {
        private IntPtr m_WinHandle;
        private bool m_UseFilter;
        private FilterMessage m_FilterMessageCallback;
        /// <summary>
        /// The handle is read once here, so the form must already have or be able to create its
        /// handle at construction.
        /// </summary>
        public WinFormsWindowMessageHook(Form window)
        {
            m_WinHandle = window.Handle;
        }

        #region " IMessageFilter Members "

        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // With no callback set, every message passes through unfiltered.
            if (FilterMessageCallback != null)
            {
                bool Handled = false;

                m_FilterMessageCallback(m.HWnd, m.Msg, m.WParam, m.LParam, ref Handled);

                // Returning true tells Windows Forms the message was consumed and stops its
                // dispatch.
                return Handled;
            }

            return false;
        }

        #endregion
        #region " IWindowsMessageHook Members "

        public IntPtr WindowHandle
        {
            get
            {
                return m_WinHandle;
            }
        }

        public bool UseFilter
        {
            get
            {
                return m_UseFilter;
            }
            set
            {
                // Adding and removing only on a real change keeps the filter registered at most
                // once, so repeated sets of the same value do nothing.
                if (!m_UseFilter && value)
                {
                    System.Windows.Forms.Application.AddMessageFilter(this);
                    m_UseFilter = true;
                }
                else if (m_UseFilter && !value)
                {
                    System.Windows.Forms.Application.RemoveMessageFilter(this);
                    m_UseFilter = false;
                }

            }
        }

        public FilterMessage FilterMessageCallback
        {
            get
            {
                return m_FilterMessageCallback;
            }
            set
            {
                m_FilterMessageCallback = value;
            }
        }

        #endregion

        /// <summary>
        /// Stops filtering; the form stays its owner's.
        /// </summary>
        public virtual void Dispose()
        {
            UseFilter = false;
        }
    }
}
