/*
 * Describes a named paper size by its width and height in both centimetres and inches, serialized
 * through data-contract members. The cm and inch pairs are separate fields that the setters store
 * as given, so setting cmX leaves InchesX unchanged. Two private helpers turn a centimetre length
 * into inches by multiplying it by 0.393700787, then passing the product through a formatted
 * string and parsing it back.
 */
using System;
using System.Windows;
using System.Runtime.Serialization;
namespace CyraNia.Imaging
{
    [DataContract()]
    public class ICImagePaperSizeValues
    {
        #region Private fields
        private double m_cmX;
        private double m_cmY;
        private double m_InchesY;
        private double m_InchesX;
        /// <summary>
        /// Starts as an empty string rather than null in objects built by a constructor.
        /// </summary>
        private string m_Name = string.Empty;
        #endregion

        #region Public properties
        [DataMember()]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [DataMember()]
        public double cmX
        {
            get
            {
                return m_cmX;
            }
            set
            {
                m_cmX = value;
            }
        }
        [DataMember()]
        public double cmY
        {
            get
            {
                return m_cmY;
            }
            set
            {
                m_cmY = value;
            }
        }
        [DataMember()]
        public double InchesX
        {
            get
            {
                return m_InchesX;
            }
            set
            {
                m_InchesX = value;
            }
        }
        [DataMember()]
        public double InchesY
        {
            get
            {
                return m_InchesY;
            }
            set
            {
                m_InchesY = value;
            }
        }
        #endregion

        #region Private helper methods
        private double CalculateInchesX(double cmX)
        {
            double inchesX;
            inchesX = Convert.ToDouble(((0.393700787) * cmX).ToString(m.ba(1543426832)));
            return inchesX;
        }
        private double CalculateInchesY(double cmY)
        {
            double inchesY;
            // Same conversion as CalculateInchesX, applied to the height.
            inchesY = Convert.ToDouble(((0.393700787) * cmY).ToString(m.ba(1543426832)));
            return inchesY;
        }

        #endregion
    }
}
