/*
 * Describes a straight segment by its two endpoints and a line width, tagged with a GUID string ID
 * for data-contract serialization. Length and angle are computed from the endpoints on every read,
 * and their setters discard input, so deserialized values cannot override them.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace CyraNia.WPF.ImgEdit
{
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICLineSegment")]
    public class ICLineSegment
    {
        public ICLineSegment()
        {
            // Each new instance gets a fresh GUID; the private setter still lets a serializer
            // restore a stored ID.
            this.ID = Guid.NewGuid().ToString();
        }

        [DataMember]
        public string ID { get; private set; }

        [DataMember]
        public double X1 { get; set; }

        [DataMember]
        public double X2 { get; set; }

        [DataMember]
        public double Y1 { get; set; }

        [DataMember]
        public double Y2 { get; set; }

        [DataMember]
        public double LineWidth { get; set; }

        [DataMember]
        public double LineSize
        {
            get
            {
                return this.GetSize(this.X1, this.Y1, this.X2, this.Y2);
            }
            private set { }
        }

        [DataMember]
        public double Angle
        {
            get
            {
                return this.GetAngle(this.X1, this.Y1, this.X2, this.Y2);
            }
            private set { }
        }

        private double GetAngle(double x1, double y1, double x2, double y2)
        {
            double angle;
            // Vertical segment: 90 when Y2 exceeds Y1, otherwise 270, which also covers two
            // identical points.
            if (x2 - x1 == 0)
            {
                if (y2 > y1)
                {
                    angle = 90;
                }
                else
                {
                    angle = 270;
                }
            }
            else
            {
                angle = Math.Atan((y2 - y1) / (x2 - x1)) * (180 / Math.PI);

                // Atan only returns −90..90, so this shifts by 180; the next test undoes it when
                // dx is positive and dy negative, and the final wrap gives 0..360. E.g. dx=−1,
                // dy=1: −45+180=135; dx=1, dy=−1: −45+180−180+360=315.
                if (x2 - x1 < 0 || y2 - y1 < 0)
                {
                    angle += 180;
                }

                if (x2 - x1 > 0 && y2 - y1 < 0)
                {
                    angle -= 180;
                }

                if (angle < 0)
                {
                    angle += 360;
                }
            }
            return angle;
        }

        private double GetSize(double x1, double y1, double x2, double y2)
        {
            double x_min = Math.Min(x1, x2);
            double x_max = Math.Max(x1, x2);
            double y_min = Math.Min(y1, y2);
            double y_max = Math.Max(y1, y2);
            // Min/max give absolute differences, so this is the Euclidean length: (0,0) to (3,4)
            // gives 5.
            return Math.Sqrt(Math.Pow(y_max - y_min, 2) + Math.Pow(x_max - x_min, 2));
        }
    }
}
