using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The state of an annotation: its source, property bag, owner, selection and change flags, and
    /// the names each subclass build gives them.
    /// </summary>
    public abstract partial class ICAnnotationObject
    {
        #region Source, owner and type

        /// <summary>
        /// Makes the engine annotation the source of this one (properties set before stay in the bag).
        /// </summary>
        internal void SetSource(CyraNia.Imaging.Annotations.ICAnnotationObject source)
        {
            if (source == null)
                return;
            m_Source = source;
            m_Properties.Clear();
            SyncSourceType();
            Release();
        }

        /// <summary>
        /// Several engine annotation classes leave their kind unset; it is this annotation's kind.
        /// </summary>
        private void SyncSourceType()
        {
            if (m_Source != null && m_Source.AnnotationObjectType == CyraNia.Imaging.AnnotationType.None)
                m_Source.AnnotationObjectType = (CyraNia.Imaging.AnnotationType)(int)m_AnnotationType;
        }

        internal CyraNia.Imaging.Annotations.ICAnnotationObject GetSource()
        {
            return m_Source;
        }

        internal CyraNia.Imaging.Annotations.ICAnnotationObject QueryCoreAnnotationObject() { return m_Source; }
        internal void ConfigureProperties(CyraNia.Imaging.Annotations.ICAnnotationObject source) { SetSource(source); }
        internal void em(CyraNia.Imaging.Annotations.ICAnnotationObject source) { SetSource(source); }
        internal CyraNia.Imaging.Annotations.ICAnnotationObject MInstance
        {
            get { return m_Source; }
            set { SetSource(value); }
        }

        internal void SetOwner(ICAnnotationObjects owner)
        {
            m_Owner = owner;
        }

        internal ICAnnotationObjects GetOwner()
        {
            return m_Owner;
        }

        [Category("ICAnnotationObject"), Description("Gets the annotation type.")]
        public AnnotationType AnnotationObjectType
        {
            get { return m_AnnotationType; }
        }

        internal void ConfigureAnnotationType(AnnotationType type) { ICAnnotationType = type; }
        internal void em(AnnotationType type) { ICAnnotationType = type; }
        internal AnnotationType ICAnnotationType
        {
            get { return m_AnnotationType; }
            set
            {
                m_AnnotationType = value;
                SyncSourceType();
            }
        }

        #endregion

        #region Properties of the source

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation unique identifier.")]
        public string UID
        {
            get { return m_Source.UID; }
            set { m_Source.UID = value; }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation identifier.")]
        public int ID
        {
            get { return m_Source.ID; }
            set { SetSourceValue(m_Source.ID, value, v => m_Source.ID = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation left position.")]
        public double X
        {
            get { return m_Source.X; }
            set { SetSourceValue(m_Source.X, value, v => m_Source.X = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation top position.")]
        public double Y
        {
            get { return m_Source.Y; }
            set { SetSourceValue(m_Source.Y, value, v => m_Source.Y = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation width.")]
        public double Width
        {
            get { return m_Source.Width; }
            set { SetSourceValue(m_Source.Width, value, v => m_Source.Width = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation height.")]
        public double Height
        {
            get { return m_Source.Height; }
            set { SetSourceValue(m_Source.Height, value, v => m_Source.Height = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation rotation.")]
        public double Rotation
        {
            get { return m_Source.Rotation; }
            set { SetSourceValue(m_Source.Rotation, value, v => m_Source.Rotation = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation is visible.")]
        public bool IsVisible
        {
            get { return m_Source.IsVisible; }
            set { SetSourceValue(m_Source.IsVisible, value, v => m_Source.IsVisible = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation is protected.")]
        public bool IsProtected
        {
            get { return m_Source.IsProtected; }
            set { SetSourceValue(m_Source.IsProtected, value, v => m_Source.IsProtected = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation auto size.")]
        public bool AutoSize
        {
            get { return m_Source.AutoSize; }
            set { SetSourceValue(m_Source.AutoSize, value, v => m_Source.AutoSize = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation tooltip.")]
        public string ToolTip
        {
            get { return m_Source.ToolTip; }
            set { SetSourceValue(m_Source.ToolTip, value, v => m_Source.ToolTip = v); }
        }

        [Category("ICAnnotationObject"), Description("Gets or sets the annotation tag.")]
        public string Tag
        {
            get { return m_Source.Tag; }
            set { SetSourceValue(m_Source.Tag, value, v => m_Source.Tag = v); }
        }

        private void SetSourceValue<T>(T current, T value, Action<T> set)
        {
            if (m_IsRendered && !object.Equals(current, value))
                m_IsChanged = true;
            set(value);
        }

        /// <summary>
        /// Whether ImgAnnotations draws the annotation (set when it is added).
        /// </summary>
        internal bool DrawAnnotation
        {
            get { return m_DrawAnnotation; }
            set { m_DrawAnnotation = value; }
        }

        #endregion

        #region Property bag

        // The keys of the barcode-zone settings (missing constants): the names of the properties they serve.
        internal const string _s2EA1331E60B66BA7_ = "BarcodeResult";
        internal const string _s2EA1331E60B66BA7_1_ = "ApplyAnnotationBarcodeSettings";
        internal const string _s2EA1331E60B66BA7__ = "BarcodeType";
        internal const string _s2EA1331E60B66BA7__1 = "BarcodeOrientation";
        internal const string _s2EA1331E60B66BA7_11 = "StopOnFirstResult";
        internal const string _s2EA1331E60B66BA7_12 = "EnableCheckDigit";
        internal const string _s2EA1331E60B66BA7_13 = "AppendData";
        internal const string _s2EA1331E60B66BA7_131 = "ImageBarcodeSearchMode";

        internal IAnnotationProperties VariantStorage { get { return m_Properties; } }
        internal IAnnotationProperties Properties { get { return m_Properties; } }
        internal IAnnotationProperties qx() { return m_Properties; }

        #endregion

        #region Position and size

        internal Point GetPosition() { return new Point(X, Y); }
        internal Point __na883b9eff0a690fd6422a984() { return GetPosition(); }
        internal Point UpperLeftCorner { get { return GetPosition(); } }

        internal void SetPosition(Point location)
        {
            X = location.X;
            Y = location.Y;
        }

        internal void __nd14694db06c872a4ee2b277e(Point location) { SetPosition(location); }
        internal void SetLocation(Point location) { SetPosition(location); }
        internal void SetObjectLocation(Point location) { SetPosition(location); }
        internal void MoveTo(Point location) { SetPosition(location); }

        internal void SetSize(ICSize size)
        {
            Width = size.Width;
            Height = size.Height;
        }

        internal void __n790aa4d503cc920c6307c03e(ICSize size) { SetSize(size); }
        internal void SetObjectSize(ICSize size) { SetSize(size); }
        internal void SetContainerSize(ICSize size) { SetSize(size); }
        internal ICSize __ncc263ad953a43aa7d2342347() { return Size; }

        internal ICSize Size
        {
            get { return new ICSize(Width, Height); }
            set { SetSize(value); }
        }

        /// <summary>
        /// The rotation of the annotation about its centre.
        /// </summary>
        internal Transform GetTransformationMatrix()
        {
            return new RotateTransform(Rotation, Width / 2, Height / 2);
        }

        internal Transform Transformation { get { return GetTransformationMatrix(); } }

        /// <summary>
        /// The quarter turn the annotation is drawn at (0 to 3), which the containers take as their rotation.
        /// </summary>
        internal int __nf452a52f192428ece66dab06()
        {
            return ((int)Math.Round(Rotation / 90.0) % 4 + 4) % 4;
        }

        internal int GetBehavior() { return __nf452a52f192428ece66dab06(); }
        internal int GetAnnotationKind() { return __nf452a52f192428ece66dab06(); }
        internal int RotationAngle() { return __nf452a52f192428ece66dab06(); }
        internal int LineDashStyle { get { return __nf452a52f192428ece66dab06(); } }
        internal int Shape { get { return __nf452a52f192428ece66dab06(); } }

        /// <summary>
        /// A protected annotation can be neither moved nor resized.
        /// </summary>
        internal bool __nbbb12196c029806a98d33338() { return IsProtected; }
        internal bool GetHitTestVisible() { return IsProtected; }
        internal bool IsReadOnly { get { return IsProtected; } }
        internal bool IsRotationLocked() { return IsProtected; }
        internal bool isDrawingShape() { return IsProtected; }

        /// <summary>
        /// The container's visibility (AnnotationContainer.Visibility: 0 visible, 1 hidden).
        /// </summary>
        internal int VisibilityState { get { return IsVisible ? 0 : 1; } }

        internal Cursor AnnotationCursor { get { return IsProtected ? Cursors.Arrow : Cursors.SizeAll; } }

        #endregion

        #region Selection, drawing and change state

        [Category("ICAnnotationObject"), Description("Gets the annotation is selected.")]
        public bool IsSelected
        {
            get { return m_IsSelected; }
            internal set { SetSelected(value); }
        }

        internal void SetSelected(bool value)
        {
            m_IsSelected = value;
            IAnnotationVisual visual = m_Container as IAnnotationVisual;
            if (visual != null)
                visual.IsContainerEnabled = value;
        }

        internal void en(bool value) { SetSelected(value); }
        internal void ChangeResizeCursors(bool value) { SetSelected(value); }
        internal void CallAnnotationSelected(bool value) { SetSelected(value); }
        internal void OnThumbMouseMoved(bool value) { SetSelected(value); }

        /// <summary>
        /// Set once the annotation has been drawn; from then on changed settings mark it changed.
        /// </summary>
        internal bool IsRendered
        {
            get { return m_IsRendered; }
            set { m_IsRendered = value; }
        }

        internal bool _InitComplete { get { return m_IsRendered; } }
        internal bool __n85f3388168b68b68dccb372b() { return m_IsRendered; }
        internal void __n85f3388168b68b68dccb372b(bool value) { m_IsRendered = value; }
        internal void SetObjectCreated(bool value) { m_IsRendered = value; }
        internal void SetIsModified(bool value) { m_IsRendered = value; }
        internal void SetDrawingState(bool value) { m_IsRendered = value; }
        internal void Refresh(bool value) { m_IsRendered = value; }
        internal void SetVisibility(bool value) { m_IsRendered = value; }

        internal bool HasChanged()
        {
            return m_IsChanged;
        }

        internal bool __n7dce6da32b7bd1e60fea1d0a() { return HasChanged(); }

        internal void SetChangedState(bool value)
        {
            m_IsChanged = value;
        }

        internal void __n790aa4d503cc920c6307c03e(bool value) { SetChangedState(value); }
        internal void SetModified(bool value) { SetChangedState(value); }
        internal bool IsModified
        {
            get { return m_IsChanged; }
            set { SetChangedState(value); }
        }

        #endregion

        #region The container a subclass drew

        internal void __n790aa4d503cc920c6307c03e(object container) { SetContainer(container); }
        internal void NewAnnotationObject(object container) { SetContainer(container); }
        internal void DrawObject(object container) { SetContainer(container); }
        internal void RegisterContainer(object container) { SetContainer(container); }
        internal void AttachContainer(object container) { SetContainer(container); }
        internal void Initialize(object container) { SetContainer(container); }
        internal void SetContainerData(object container) { SetContainer(container); }

        /// <summary>
        /// Redraws the drawn container after the annotation's size or position changed.
        /// </summary>
        internal void RedrawAnnotation()
        {
            UpdateVisual();
        }

        #endregion
    }

    /// <summary>
    /// The property bag of an annotation: values set on the annotation, falling back to (and
    /// written through to) the source's property of the same name.
    /// </summary>
    internal interface IAnnotationProperties
    {
        object this[string key] { get; set; }
        object GetValue(string key, bool fromSource);
        void SetValue(string key, object value);
    }

    internal sealed class AnnotationProperties : IAnnotationProperties
    {
        private readonly ICAnnotationObject owner;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal AnnotationProperties(ICAnnotationObject owner)
        {
            this.owner = owner;
        }

        internal void Clear()
        {
            values.Clear();
        }

        public object this[string key]
        {
            get { return GetValue(key, true); }
            set { SetValue(key, value); }
        }

        public object GetValue(string key, bool fromSource)
        {
            object value;
            if (values.TryGetValue(key, out value))
                return value;
            if (!fromSource)
                return null;
            PropertyInfo property = SourceProperty(key);
            return property == null || !property.CanRead ? null : ToView(property.GetValue(owner.GetSource(), null));
        }

        public void SetValue(string key, object value)
        {
            values[key] = value;
            PropertyInfo property = SourceProperty(key);
            if (property == null || !property.CanWrite)
                return;
            object sourceValue = ToSource(value, property.PropertyType);
            if (sourceValue == null || property.PropertyType.IsInstanceOfType(sourceValue))
                property.SetValue(owner.GetSource(), sourceValue, null);
        }

        private PropertyInfo SourceProperty(string key)
        {
            object source = owner.GetSource();
            return source == null || string.IsNullOrEmpty(key) ? null : source.GetType().GetProperty(key, BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// The engine keeps colours as ICColor, the annotations as WPF colours.
        /// </summary>
        private static object ToView(object value)
        {
            CyraNia.Imaging.Annotations.ICColor color = value as CyraNia.Imaging.Annotations.ICColor;
            if (color != null)
                return Color.FromArgb(color.A, color.R, color.G, color.B);
            return value;
        }

        private static object ToSource(object value, Type type)
        {
            if (value is Color && type == typeof(CyraNia.Imaging.Annotations.ICColor))
            {
                Color color = (Color)value;
                return new CyraNia.Imaging.Annotations.ICColor { A = color.A, R = color.R, G = color.G, B = color.B };
            }
            if (value != null && type.IsEnum && !type.IsInstanceOfType(value) && value.GetType().IsEnum)
                return Enum.ToObject(type, Convert.ToInt32(value));
            return value;
        }
    }
}

/// <summary>
/// The property-bag helper the embedded-image annotation calls (missing obfuscated helper,
/// written from its calls): reads and writes a value of the bag.
/// </summary>
internal static class a
{
    internal static object bb(CyraNia.WPF.Imaging.Annotations.IAnnotationProperties properties, string key)
    {
        return properties[key];
    }

    internal static void bb(CyraNia.WPF.Imaging.Annotations.IAnnotationProperties properties, string key, object value)
    {
        properties[key] = value;
    }
}
