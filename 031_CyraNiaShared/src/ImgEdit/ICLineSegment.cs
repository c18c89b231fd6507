/*
 * Stores one line segment as two endpoints and a width, tagged with a GUID string that is created
 * in the constructor. Length and angle are not stored. LineSize and Angle compute them from X1,
 * Y1, X2 and Y2 on every read, so they always follow the current endpoints.
 */
using System;
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICLineSegment")]
    public class ICLineSegment
    {
        #region Fields (6)

        private string mLineSegmentUID;
        private double mLJX1;
        private double mLJX2;
        private double mLJY1;
        private double mLJY2;
        private double mLJLine;

        #endregion Fields

        #region Constructors (1)

        public ICLineSegment()
        {
            // Each new instance gets a fresh GUID. The private setter stops callers from changing
            // it, while the data contract serializer can still restore a saved value.
            ID = System.Guid.NewGuid().ToString();
        }

        #endregion Constructors

        #region Properties (8)

        [DataMember]
        public string ID
        {
            get { return this.mLineSegmentUID; } private set { mLineSegmentUID = value; }
        }

        [DataMember]
        public double X1
        {
            get { return this.mLJX1; } set { mLJX1 = value; }
        }

        [DataMember]
        public double X2
        {
            get { return this.mLJX2; } set { mLJX2 = value; }
        }

        [DataMember]
        public double Y1
        {
            get { return this.mLJY1; } set { mLJY1 = value; }
        }

        [DataMember]
        public double Y2
        {
            get { return this.mLJY2; } set { mLJY2 = value; }
        }

        [DataMember]
        public double LineWidth
        {
            get { return this.mLJLine; } set { mLJLine = value; }
        }

        /// <summary>
        /// Computed on every read; the private setter ignores incoming values, so the value is only
        /// ever recomputed from the endpoints.
        /// </summary>
        [DataMember]
        public double LineSize
        {
            get
            {
                return GetSize(this.X1, this.Y1, this.X2, this.Y2);
            }
            private set { }
        }

        /// <summary>
        /// Like LineSize, the setter discards incoming values, so a deserialized object reports the
        /// angle of its own endpoints.
        /// </summary>
        [DataMember]
        public double Angle
        {
            get
            {
                return GetAngle(this.X1, this.Y1, this.X2, this.Y2);
            }
            private set { }
        }

        #endregion Properties

        #region Methods (2)

        // Private Methods (2) 

        private double GetAngle(double x1, double y1, double x2, double y2)
        {
            // Returns degrees counterclockwise from the positive x axis, in the range 0 up to but
            // not including 360, with y taken as growing upward.
            double a;
            // A vertical segment gives 90 when it points up and 270 otherwise, including a
            // zero-length segment whose points coincide.
            if ((x2 - x1) == 0)
            {
                if (y2 > y1)
                {
                    a = 90;
                }
                else
                {
                    a = 270;
                }
            }
            else
            {
                // Worked cases from (0,0): to (1,1) atan gives 45 and no branch fires; to (-1,1)
                // atan gives -45 and dx<0 adds 180 for 135; to (-1,-1) 45+180 gives 225; to (1,-1)
                // -45 gets +180 and then -180, and finally +360 for 315.
                a = (Math.Atan(((double)(y2 - y1) / (double)(x2 - x1))) * (double)(180 / Math.PI));
                if ((x2 - x1) < 0 || (y2 - y1) < 0)
                {
                    a = (a + 180);
                }
                if ((x2 - x1) > 0 && (y2 - y1) < 0)
                {
                    a = (a - 180);
                }
                if (a < 0)
                {
                    a = (a + 360);
                }
            }
            return a;
        }

        private double GetSize(double x1, double y1, double x2, double y2)
        {
            double X0 = Math.Min(x1, x2);
            double X1 = Math.Max(x1, x2);
            double Y0 = Math.Min(y1, y2);
            double Y1 = Math.Max(y1, y2);
            // This is the Euclidean distance. The differences are squared, so the min/max ordering
            // does not change the result: (0,0) to (3,4) gives 5 either way.
            return Math.Sqrt(Math.Pow(Y1 - Y0, 2) + Math.Pow(X1 - X0, 2));
        }

        #endregion Methods
    }
}
