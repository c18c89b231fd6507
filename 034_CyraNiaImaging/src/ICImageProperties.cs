/*
 * Records the basic layout and encoding facts of one image page as plain stored properties, most
 * of them data members for data-contract serialization. SamplesPerPixel and Orientation carry no
 * DataMember attribute, so a data-contract serializer neither writes nor reads them. No setter
 * checks its value, so zero or negative sizes and resolutions pass through unchanged.
 */
using System;
using System.Text;
using System.Windows;
using System.Runtime.Serialization;
using CyraNia.Shared.Common;
namespace CyraNia.Imaging
{
    [DataContract()]
    public class ICImageProperties: IDisposable
    {
        #region Private fields
        private int m_Width;
        private int m_Height;
        private double m_XResolution;
        private double m_YResolution;
        /// <summary>
        /// With 1 bit per sample and 1 sample per pixel, a new object describes a single-channel,
        /// one-bit image until a caller sets other values.
        /// </summary>
        private int m_BitsPerSample = 1;
        private int m_SamplesPerPixel = 1;
        /// <summary>
        /// Compression, format and photometric interpretation stay UNKNOWN until a caller assigns
        /// them.
        /// </summary>
        private ICPritaRiaression m_Compression = ICPritaRiaression.UNKNOWN;
        /// <summary>
        /// This initializer is the only assignment of orientation in the class, because the
        /// Orientation property has no setter, so instances built by a constructor report TopLeft.
        /// </summary>
        private ICImageOrientation m_Orientation = ICImageOrientation.TopLeft;
        private short m_PageNumber;
        private Encoding m_Encoding = System.Text.Encoding.UTF8;
        private ICImageFormat m_ImageFormat = ICImageFormat.UNKNOWN;
        private ICImagePhotometricInterpretation m_PhotometricInterpretation = ICImagePhotometricInterpretation.UNKNOWN;
        #endregion

        #region Public properties

        [DataMember()]
        public int Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }
        [DataMember()]
        public int Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }
        /// <summary>
        /// The horizontal and vertical resolutions are held separately, so non-square pixels can be
        /// described.
        /// </summary>
        [DataMember()]
        public double XResolution
        {
            get
            {
                return m_XResolution;
            }
            set
            {
                m_XResolution = value;
            }
        }
        [DataMember()]
        public double YResolution
        {
            get
            {
                return m_YResolution;
            }
            set
            {
                m_YResolution = value;
            }
        }

        [DataMember()]
        public int BitsPerSample
        {
            get
            {
                return m_BitsPerSample;
            }
            set
            {
                m_BitsPerSample = value;
            }
        }

        /// <summary>
        /// Not a data member. An object read back by a data-contract serializer skips field
        /// initializers, so it holds 0 here instead of 1.
        /// </summary>
        public int SamplesPerPixel
        {
            get
            {
                return m_SamplesPerPixel;
            }
            set
            {
                m_SamplesPerPixel = value;
            }
        }
        [DataMember()]
        public ICPritaRiaression Compression
        {
            get
            {
                return m_Compression;
            }
            set
            {
                m_Compression = value;
            }
        }
        /// <summary>
        /// Read-only and not a data member, so its value comes only from the field initializer.
        /// </summary>
        public ICImageOrientation Orientation
        {
            get
            {
                return m_Orientation;
            }
        }

        /// <summary>
        /// A short, so page numbers above 32,767 cannot be stored.
        /// </summary>
        [DataMember()]
        public short PageNumber
        {
            get
            {
                return m_PageNumber;
            }
            set
            {
                m_PageNumber = value;
            }
        }
        [DataMember()]
        public ICImageFormat ImageFormat
        {
            get
            {
                return m_ImageFormat;
            }
            set
            {
                m_ImageFormat = value;
            }
        }
        [DataMember()]
        public ICImagePhotometricInterpretation PhotometricInterpretation
        {
            get
            {
                return m_PhotometricInterpretation;
            }
            set
            {
                m_PhotometricInterpretation = value;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion
    }
}
