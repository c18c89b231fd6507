/*
 * Wraps an annotation object from CyraNia.Imaging.Annotations and exposes its position, size and
 * flags as property-grid properties, adding selection state, hit-test handles, an owning
 * collection and dirty tracking. The public property setters compare the new value with the
 * wrapped one only while change tracking is on, mark this object and its owner dirty on a
 * difference, and then write through. Subclasses draw themselves in Render and react to a new
 * wrapped object in OnWrappedChanged. A wrapped object must be set before any property is used,
 * and an owner must be set before anything is marked dirty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyraNia.Imaging.Annotations;
using ImgEdit = CyraNia.Win32.Imaging.ImgEdit;
using SM = System.Math;

namespace CyraNia.Win32.Imaging.Annotations
{
    public abstract class ICAnnotationObject
    {
        /// <summary>
        /// Owning collection. SetDirty(true) sets its IsDirty, so SetOwner must run before any
        /// tracked change.
        /// </summary>
        private ICAnnotationObjects m_parent;
        private bool m_selected;
        private CyraNia.Imaging.Annotations.ICAnnotationObject m_annobj;
        /// <summary>
        /// Created in the constructor bound to this instance. HitTest delegates to it, and
        /// SetHitTester can replace it.
        /// </summary>
        private AnnotationHandles m_markers;
        private bool m_dirty;
        /// <summary>
        /// Starts false, so the property setters write straight through without marking anything
        /// dirty until SetChangeTracking(true) is called.
        /// </summary>
        private bool m_trackChanges;

        internal abstract void Render(ImgEdit.ImgEditCanvas iec);

        /// <summary>
        /// Called by SetWrappedObject after the field is updated, so overrides see the new object.
        /// </summary>
        internal abstract void OnWrappedChanged();

        protected ICAnnotationObject()
        {
            m_markers = new AnnotationHandles(this);
        }

        internal AnnotationHandles GetHitTester()
        {
            return m_markers;
        }

        internal void SetHitTester(AnnotationHandles markers)
        {
            m_markers = markers;
        }

        internal ICAnnotationObjects GetOwner()
        {
            return m_parent;
        }

        internal void SetOwner(ICAnnotationObjects parentObjects)
        {
            m_parent = parentObjects;
        }

        internal CyraNia.Imaging.Annotations.ICAnnotationObject GetWrappedObject()
        {
            return m_annobj;
        }

        internal void SetWrappedObject(CyraNia.Imaging.Annotations.ICAnnotationObject annobj)
        {
            m_annobj = annobj;
            OnWrappedChanged();
        }

        internal virtual bool GetDirty()
        {
            return m_dirty;
        }

        /// <summary>
        /// True also sets the owner's IsDirty. False clears only this object's flag and leaves the
        /// owner dirty. With no owner set, marking dirty throws NullReferenceException.
        /// </summary>
        internal virtual void SetDirty(bool dirty)
        {
            m_dirty = dirty;
            if (dirty)
                m_parent.IsDirty = true;
        }

        internal virtual bool GetChangeTracking()
        {
            return m_trackChanges;
        }

        internal virtual void SetChangeTracking(bool trackChanges)
        {
            m_trackChanges = trackChanges;
        }

        [Category("ICAnnotationObject"),
        Description("Gets the annotation object type."),
        ReadOnly(true)]
        public AnnotationType AnnotationObjectType
        {
            // The conversion between the two AnnotationType enums goes by numeric value, so their
            // members must match number for number.
            get { return (AnnotationType)m_annobj.AnnotationObjectType; }
        }

        internal void SetAnnotationObjectType(AnnotationType value)
        {
            m_annobj.AnnotationObjectType = (CyraNia.Imaging.AnnotationType)value;
        }

        internal virtual bool GetAutoSize()
        {
            return m_annobj.AutoSize;
        }

        /// <summary>
        /// Writes only when the value differs, and never marks the object dirty, even with tracking
        /// on.
        /// </summary>
        internal virtual void SetAutoSize(bool value)
        {
            if (value != m_annobj.AutoSize)
                m_annobj.AutoSize = value;
        }

        [Category("ICAnnotationObject"),
       Description("Gets or sets the annotation X position.")]
        public virtual double X
        {
            get { return m_annobj.X; }
            // The incoming double is truncated toward zero before it is compared and stored. If X
            // is 10 and 10.7 is assigned, the comparison is 10 against 10, so nothing is marked
            // dirty and X stays 10. Y, Width and Height follow the same pattern.
            set
            {
                if (GetChangeTracking() && (m_annobj.X != (int)value))
                    SetDirty(true);
                m_annobj.X = (int)value;
            }
        }

        [Category("ICAnnotationObject"),
        Description("Gets or sets the annotation X position.")]
        public virtual double Y
        {
            get { return m_annobj.Y; }
            set
            {
                if (GetChangeTracking() && (m_annobj.Y != (int)value))
                    SetDirty(true);
                m_annobj.Y = (int)value;
            }
        }

        [Category("ICAnnotationObject"),
        Description("Gets or sets the annotation height size.")]
        public virtual double Height
        {
            get { return m_annobj.Height; }
            set
            {
                if (GetChangeTracking() && (m_annobj.Height != (int)value))
                    SetDirty(true);
                m_annobj.Height = (int)value;
            }
        }

        [Category("ICAnnotationObject"),
        Description("Gets or sets the annotation width size.")]
        public virtual double Width
        {
            get { return m_annobj.Width; }
            set
            {
                if (GetChangeTracking() && (m_annobj.Width != (int)value))
                    SetDirty(true);
                m_annobj.Width = (int)value;
            }
        }

        [Category("ICAnnotationObject"),
        Description("Gets or sets the annotation identification.")]
        public virtual int ID
        {
            get { return m_annobj.ID; }
            set
            {
                if (GetChangeTracking() && (m_annobj.ID != value))
                    SetDirty(true);
                m_annobj.ID = value;
            }
        }

        [Category("ICAnnotationObject"),
        Description("Gets the annotation unique identifier."),
        ReadOnly(true)]
        public virtual string UID
        {
            get { return m_annobj.UID; }
            set
            {
                if (GetChangeTracking() && (m_annobj.UID != value))
                    SetDirty(true);
                m_annobj.UID = value;
            }
        }

        [Category("ICAnnotationObject"),
        Description("Get or sets the annotation visibility.")]
        public virtual bool IsVisible
        {
            get { return m_annobj.IsVisible; }
            set
            {
                if (GetChangeTracking() && (m_annobj.IsVisible != value))
                    SetDirty(true);
                m_annobj.IsVisible = value;
            }
        }

        [Category("ICAnnotationObject"),
        Description("Get or sets the annotation protection.")]
        public virtual bool IsProtected
        {
            get { return m_annobj.IsProtected; }
            set
            {
                if (GetChangeTracking() && (m_annobj.IsProtected != value))
                    SetDirty(true);
                m_annobj.IsProtected = value;
            }
        }

        internal virtual double GetRotation()
        {
            return m_annobj.Rotation;
        }

        /// <summary>
        /// Accepts only values strictly inside (-360, 360). For example, 359.5 is stored, while
        /// -360.0 or 360.0 throws. Rotation changes are never marked dirty.
        /// </summary>
        internal virtual void SetRotation(double value)
        {
            if (SM.Abs(value) < 360.0)
                m_annobj.Rotation = value;
            else
                throw new ArgumentOutOfRangeException("value",
                    "Rotation value must be in the range [-360.0;360.0]");
        }

        [Category("ICAnnotationObject"),
        Description("Get or sets the annotation selection."),
        ReadOnly(true)]
        public bool IsSelected
        {
            get { return m_selected; }
        }

        internal void SetSelected(bool value)
        {
            m_selected = value;
        }

        /// <summary>
        /// The base version passes only the point to the handles. Overrides also receive the
        /// canvas.
        /// </summary>
        internal virtual AnnotationHandles.AnnotationHandle HitTest(ImgEdit.ImgEditCanvas iec, Point p)
        {
            return m_markers.HitTest(p);
        }

        internal virtual Point GetLocation()
        {
            var location = new Point((int) m_annobj.X, (int) m_annobj.Y);
            return location;
        }

        /// <summary>
        /// Goes through the X and Y setters, so truncation and change tracking apply to each
        /// coordinate separately.
        /// </summary>
        internal virtual void SetLocation(Point value)
        {
            X = value.X;
            Y = value.Y;
        }

        internal virtual Size GetSize()
        {
            var size = new Size((int) m_annobj.Width, (int) m_annobj.Height);
            return size;
        }

        /// <summary>
        /// Goes through the Width and Height setters, so a tracked size change marks the object
        /// dirty.
        /// </summary>
        internal virtual void SetSize(Size value)
        {
            Width = value.Width;
            Height = value.Height;
        }

        /// <summary>
        /// Multiplies the stored size by zoom, then truncates. A width of 101 at zoom 0.5 gives 50.
        /// </summary>
        internal Size GetScaledSize(double zoom)
        {
            var size = new Size((int)(Width * zoom), (int)(Height * zoom));
            return size;
        }

        /// <summary>
        /// Maps image coordinates to canvas coordinates by scaling with zoom and adding the canvas
        /// position. For example, X = 40, zoom 2 and CanvasPosition.X = 15 give 95. The scaled
        /// value is truncated before the offset is added.
        /// </summary>
        internal Point GetCanvasPoint(ImgEdit.ImgEditCanvas iec, double zoom)
        {
            Point cp = iec.CanvasPosition;
            int hx = (int)(X * zoom) + cp.X;
            cp = iec.CanvasPosition;
            var location = new Point(hx, (int)(Y * zoom) + cp.Y);

            return location;
        }
    }
}
