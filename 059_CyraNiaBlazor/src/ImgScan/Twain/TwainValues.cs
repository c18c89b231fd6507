using System.ComponentModel;

namespace CyraNia.Blazor.ImgScan.Twain
{
    /// <summary>
    /// The TWAIN capabilities of one device: the common ones and the image ones.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class TwainValues
    {
        private TWCapabilities m_TwainCapabilities;

        private ImageCapabilities m_TwainICapabilities;

        public TwainValues() { }

        /// <summary>
        /// Setting null is allowed; the next read replaces it with a new empty TWCapabilities.
        /// </summary>
        public TWCapabilities TwainCapabilities
        {
            get
            {
                if (m_TwainCapabilities == null)
                    m_TwainCapabilities = new TWCapabilities();
                return m_TwainCapabilities;
            }
            set { m_TwainCapabilities = value; }
        }

        public ImageCapabilities TwainICapabilities
        {
            get
            {
                if (m_TwainICapabilities == null)
                    m_TwainICapabilities = new ImageCapabilities();
                return m_TwainICapabilities;
            }
            set { m_TwainICapabilities = value; }
        }
    }
}
