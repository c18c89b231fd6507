/*
 * Abstract serializable base for anything placed on an image page layer. It stores position, size,
 * rotation, a numeric ID, a string UID, a protection flag and a link to the collection that holds
 * it. Position and size live in separate ICPoint and ICSize objects, which the X, Y, Width and
 * Height setters create on first use, so they exist only after one of those setters has run.
 * IsReference makes the serializer write this object once and refer to it afterwards, so the
 * Container link and that collection's item list share one instance.
 */
namespace CyraNia.Imaging.Layers
{
    using System;
    using System.Runtime.Serialization;
    using CyraNia.Imaging.Layers.Objects;

    [DataContract(IsReference = true)]
    [KnownType(typeof(ICLayerImageObject))]
    [KnownType(typeof(ICHighlightLayer))]
    public abstract class ICLayerObject
    {
        #region Fields

        /// <summary>
        /// Stays null until X or Y is set. The X and Y getters read through it without a check, so
        /// reading them first throws NullReferenceException.
        /// </summary>
        private ICPoint m_Position;
        /// <summary>
        /// Follows the same rule as the position: it stays null until Width or Height is set.
        /// </summary>
        private ICSize m_Size;
        private double m_Rotation;
        private LayerType m_LayerObjectType;
        /// <summary>
        /// Filled in by ICLayerObjects.Add. Objects put in through other routes keep whatever value
        /// they already had.
        /// </summary>
        private ICLayerObjects m_Container;
        private int m_ID;
        private String m_UID;
        private Boolean m_IsProtected;

        /// <summary>
        /// It has no DataMember, so it is lost on a serialize and deserialize round trip.
        /// </summary>
        private ICImageLoadPageOptions m_ImageLoadPageOptions;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves position and size unset, so X, Y, Width and Height must be assigned before they
        /// are read.
        /// </summary>
        protected ICLayerObject()
        {
        }

        /// <summary>
        /// Position, size and rotation as the drawing layers pass them.
        /// </summary>
        protected ICLayerObject(double posX, double posY, double width, double height, double rotation)
        {
            // Goes through the virtual setters, so derived overrides run here before the derived
            // constructor body. The X and Width setters also create the point and size objects.
            X = posX;
            Y = posY;
            Width = width;
            Height = height;
            Rotation = rotation;
        }

        #endregion

        #region Properties

        [DataMember]
        public ICLayerObjects Container
        {
            get
            {
                return m_Container;
            }
            set
            {
                m_Container = value;
            }
        }

        [DataMember]
        public LayerType LayerObjectType
        {
            get
            {
                return m_LayerObjectType;
            }
            set
            {
                m_LayerObjectType = value;
            }
        }

        [DataMember]
        public virtual double X
        {
            get
            {
                return m_Position.X;
            }
            set
            {
                // DataContractSerializer skips constructors, so on deserialization this lazy
                // creation is what rebuilds the point.
                if (m_Position == null)
                    m_Position = new ICPoint();
                m_Position.X = value;
            }
        }

        [DataMember]
        public virtual double Y
        {
            get
            {
                return m_Position.Y;
            }
            set
            {
                if (m_Position == null)
                    m_Position = new ICPoint();
                m_Position.Y = value;
            }
        }

        [DataMember]
        public virtual double Height
        {
            get
            {
                return m_Size.Height;
            }
            set
            {
                if (m_Size == null)
                    m_Size = new ICSize();
                m_Size.Height = value;
            }
        }

        [DataMember]
        public virtual double Width
        {
            get
            {
                return m_Size.Width;
            }
            set
            {
                if (m_Size == null)
                    m_Size = new ICSize();
                m_Size.Width = value;
            }
        }

        [DataMember]
        public virtual Int32 ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        [DataMember]
        public virtual String UID
        {
            get
            {
                return m_UID;
            }
            set
            {
                m_UID = value;
            }
        }

        [DataMember]
        public virtual Double Rotation
        {
            get
            {
                return m_Rotation;
            }
            set
            {
                m_Rotation = value;
            }
        }

        internal ICImageLoadPageOptions ImageLoadPageOptions
        {
            get
            {
                return m_ImageLoadPageOptions;
            }
            set
            {
                m_ImageLoadPageOptions = value;
            }
        }

        [DataMember]
        public virtual Boolean IsProtected
        {
            get
            {
                return m_IsProtected;
            }
            set
            {
                m_IsProtected = value;
            }
        }

        #endregion
    }
}
