/*
 * A shape annotation that keeps a list of path values for a drawing made of line segments, plus a
 * flag for whether that run of segments is closed. Other code in the assembly reads the list and
 * the current values through internal properties.
 */
using System.Collections.Generic;
using System.Windows;

using CyraNia.Shared.ImgAnnotations;

namespace CyraNia.Imaging.Annotations.Objects
{
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICLineSegmentsAnnotation : ICShapeAnnotation
    {
        private List<ICPathValues> m_Segments = new List<ICPathValues>();
        private string m_CurrentData = string.Empty;
        private ICPathValues m_CurrentValue;
        private ICPathValues m_CurrentHitValue;
        private bool m_IsSegmentClosed;

        public ICLineSegmentsAnnotation()
            : base()
        {
            this.AnnotationObjectType = AnnotationType.LineSegmentsAnnotation;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by callers change this annotation,
        /// but the list itself cannot be replaced.
        /// </summary>
        internal List<ICPathValues> LineSegments
        {
            get
            {
                return this.m_Segments;
            }
        }
        internal ICPathValues CurrentValue
        {
            get
            {
                return this.m_CurrentValue;
            }
        }
        internal ICPathValues CurrentHitValue
        {
            get
            {
                return this.m_CurrentHitValue;
            }
        }
        internal bool IsSegmentClosed
        {
            get
            {
                return this.m_IsSegmentClosed;
            }
            set
            {
                this.m_IsSegmentClosed = value;
            }
        }
    }
}
