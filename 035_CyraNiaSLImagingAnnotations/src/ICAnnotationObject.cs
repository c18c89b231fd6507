/*
 * Wraps a core annotation data object (BaseItem) for drawing on a canvas: the public properties
 * read through to it and write through to it, with position and size truncated to whole numbers on
 * the way in. Once SetSettingInitialized(true) has been called, a setter that changes a value
 * marks the annotation invalid, which also flags the owning collection dirty. Subclasses supply
 * the drawn visual and the shape's mouse and resize notices. The constructor subscribes to those
 * notices and passes each one on to whatever callbacks the owning collection has registered. Extra
 * values by name go through GetValue and SetValue, which use the base item's public property of
 * that name by reflection and otherwise a local dictionary.
 */
namespace CyraNia.SL.Imaging.Annotations {
    using System;
    using CyraNia.Imaging.Annotations;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;


    public abstract class ICAnnotationObject
    {
        /// <summary>
        /// A drawn shape uses this to ask for a new position and size; OnShapeSizeUpdate applies
        /// both to this annotation before reporting them on.
        /// </summary>
        internal delegate void SizeUpdateReqDelegate(ICAnnotationObject item, System.Windows.Point position, ICSize size);
        /// <summary>
        /// These mouse notices carry only the sender; the handlers here ignore it and always pass
        /// this object to the collection callbacks.
        /// </summary>
        internal delegate void MouseDownDelegate(ICAnnotationObject sender);
        internal delegate void MouseUpDelegate(ICAnnotationObject sender);
        internal delegate void MouseMoveDelegate(ICAnnotationObject sender);

        #region private data/ctor +++++++++++++++++++++++++++++++++++++++++++++

        /// <summary>
        /// Kept only here, not in the base item; SetIsSelected changes just this flag, while
        /// SetAnnotationSelection also pushes it to the drawn visual.
        /// </summary>
        private bool m_IsSelected;


        /// <summary>
        /// collection that contains this annotation object
        /// </summary>
        private ICAnnotationObjects annotationObjects;

        /// <summary>
        /// The constructor calls the AddHandler overloads, so a subclass's overrides run before its
        /// own constructor body and can rely only on fields set by initializers.
        /// </summary>
        internal abstract void AddHandler(MouseDownDelegate fn);
        internal abstract void RemoveHandler(MouseDownDelegate fn);
        internal abstract void AddHandler(MouseUpDelegate fn);
        internal abstract void RemoveHandler(MouseUpDelegate fn);
        internal abstract void AddHandler(MouseMoveDelegate fn);
        internal abstract void RemoveHandler(MouseMoveDelegate fn);
        internal abstract void AddHandler(SizeUpdateReqDelegate fn);
        internal abstract void RemoveHandler(SizeUpdateReqDelegate fn);
        internal abstract void Draw(Canvas container, double zoom, bool IsSelected);
        /// <summary>
        /// Called after every ToolTip or Tag write, even one that leaves the value unchanged, and
        /// by RaisePropertyChanged.
        /// </summary>
        internal abstract void UpdateCollectionStrings();
        /// <summary>
        /// Called by the BaseItem setter after the new item is stored, so an override already sees
        /// the new base item.
        /// </summary>
        internal abstract void OnBaseItemChanged();

        /// <summary>
        /// Shares its field with SetAnnotationsObjectsCollection and Parent; it is null while the
        /// annotation belongs to no collection.
        /// </summary>
        internal ICAnnotationObjects AnnotationObjectsContainer
        {
            get { return annotationObjects; }
            set { annotationObjects = value; }
        }

        private global::CyraNia.Imaging.Annotations.ICAnnotationObject m_BaseItem;
        internal global::CyraNia.Imaging.Annotations.ICAnnotationObject BaseItem
        {
            get { return m_BaseItem; }
            set 
            {
                m_BaseItem = value;
                
                // Runs on every assignment, including one of the same item and each CloneFrom.
                OnBaseItemChanged();
            }
        }

        /// <summary>
        /// Until this is true, the property setters write to the base item without marking anything
        /// invalid, so values loaded at setup do not dirty the collection.
        /// </summary>
        private bool m_SettingInitialized;

        /// <summary>
        /// Holds the drawn visual; SetAnnotationSelection expects an AnnotationContainer, a
        /// LineContainer, or null before anything is drawn.
        /// </summary>
        private object m_ItemTag;

       
        /// <summary>
        /// One flag serves IsInValidState, IsDirty and IsChanged; only SetInValidState also touches
        /// the owning collection.
        /// </summary>
        private bool m_InValidState;

        internal virtual object GetItemTag()
        {
            return m_ItemTag;
        }
        internal virtual void SetItemTag(object value)
        {
            m_ItemTag = value;
        }

        internal virtual bool IsInValidState()
        {
            return m_InValidState;
        }
        /// <summary>
        /// With true, the owning collection is flagged dirty as well, so the annotation must
        /// already belong to a collection; false clears only this flag and leaves the collection's
        /// flag as it was.
        /// </summary>
        internal virtual void SetInValidState(bool value)
        {
            m_InValidState = value;
            if (value)
                annotationObjects.IsDirty = true;
        }

        internal virtual bool IsSettingInitialized()
        {
            return m_SettingInitialized;
        }
        internal virtual void SetSettingInitialized(bool value)
        {
            m_SettingInitialized = value;
        }
            
       
        #endregion

        #region ICAnnotationObject Implementation ++++++++++++++++++++++++++++++++++++++++++++++

        /// <summary>
        /// Gets the annotations objects collection page index.
        /// </summary>
        [System.ComponentModel.Description("Gets the annotations objects collection page index."), System.ComponentModel.Category("ICAnnotationObject")]
        public int PageIndex
        {
            // An annotation that belongs to no collection reports 0.
            get
            {
                //this objsct inside annotaions collection or not
                if (annotationObjects != null)
                    return annotationObjects.PageIndex;

                return 0;
            }
        }

        /// <summary>
        /// automatically resize to fit the number of characters
        /// </summary>
        internal virtual bool GetAutoSize()
        {
            return m_BaseItem.AutoSize;
        }
        /// <summary>
        /// Skips the write when the value is unchanged; unlike the other setters, this one never
        /// marks the annotation invalid.
        /// </summary>
        internal virtual void SetAutoSize(bool newValue)
        {
            ICAnnotationObject that = this;
            if (newValue == that.m_BaseItem.AutoSize)
                return;
            that.m_BaseItem.AutoSize = newValue;
        }
        
        
        /// <summary>
        /// Gets the object type.
        /// </summary>
        [System.ComponentModel.ReadOnly(true), System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Gets the annotation object type.")]
        public AnnotationType AnnotationObjectType
        {
            // The two enum types are converted through their underlying numbers, so their members
            // must line up by value; SetAnnotationObjectType relies on the same match in the other
            // direction.
            get { return (AnnotationType)BaseItem.AnnotationObjectType; }
        }
        internal void SetAnnotationObjectType(AnnotationType value)
        {
            BaseItem.AnnotationObjectType = (global::CyraNia.Imaging.AnnotationType)value;
        }

        /// <summary>
        /// Gets or sets the annotation X position.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the annotation X position."), System.ComponentModel.Category("ICAnnotationObject")]
        public virtual double X
        {
            get { return BaseItem.X; }

            // The value is truncated toward zero before both the comparison and the store: 10.7
            // becomes 10 and -2.5 becomes -2, so setting 10.7 while X is already 10 leaves the
            // annotation valid.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.X != (int) value)
                    {
                        SetInValidState(true);
                    }
                }

                // The store happens whether or not settings are initialized; only the invalid flag
                // depends on that.
                BaseItem.X = (int) value;
            }
        }
        
        /// <summary>
        /// Gets or sets the annotation Y position.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the annotation X position."), System.ComponentModel.Category("ICAnnotationObject")]
        public virtual double Y
        {
            get { return BaseItem.Y; }

            // Same pattern as X: truncated to a whole number, and marked invalid only when the
            // truncated value differs and settings are initialized.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.Y != (int) value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.Y = (int) value;
            }
        }

        /// <summary>
        /// Gets or sets the annotation height size.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the annotation height size."), System.ComponentModel.Category("ICAnnotationObject")]
        public virtual double Height
        {
            get { return BaseItem.Height; }

            // Same truncation as the position: a height of 20.9 is stored and compared as 20.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.Height != (int) value)
                    {
                        SetInValidState(true);
                    }
                }

                BaseItem.Height = (int) value;
            }
        }

        /// <summary>
        /// Gets or sets the annotation width size.
        /// </summary>
        [System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Gets or sets the annotation width size.")]
        public virtual double Width
        {
            get { return BaseItem.Width; }

            // Same truncation as Height; a width that truncates to the current value does not mark
            // the annotation invalid.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.Width != (int) value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.Width = (int) value;
            }
        }

        /// <summary>
        /// Gets or sets the annotation identification.
        /// </summary>
        [System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Gets or sets the annotation identification.")]
        public virtual int ID
        {
            get { return BaseItem.ID; }

            // Compared exactly, with no conversion, against the base item's ID.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.ID != value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.ID = value;
            }
        }

        /// <summary>
        /// Gets the annotation unique identifier.
        /// </summary>
        [System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Gets the annotation unique identifier."), System.ComponentModel.ReadOnly(true)]
        public virtual string UID
        {
            get { return BaseItem.UID; }

            // The ReadOnly attribute only affects editing in a property grid; code can still set
            // the value here, and a change marks the annotation invalid like any other.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.UID != value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.UID = value;
            }
        }


        /// <summary>
        /// Get or sets the annotation visibility.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the annotation visibility."), System.ComponentModel.Category("ICAnnotationObject")]
        public virtual bool IsVisible
        {
            get { return BaseItem.IsVisible; }

            // Follows the same rule as the other setters: the change is stored in the base item
            // and marked invalid only after settings are initialized.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.IsVisible != value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.IsVisible = value;
            }
        }

        /// <summary>
        /// Get or sets the annotation protection.
        /// </summary>
        [System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Get or sets the annotation protection.")]
        public virtual bool IsProtected
        {
            get { return BaseItem.IsProtected; }

            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.IsProtected != value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.IsProtected = value;
            }
        }

      
        internal virtual double GetRotation()
        {
            return BaseItem.Rotation;
                   
        }
        /// <summary>
        /// Accepts only values strictly between -360 and 360: -359.5 and 359 are stored, while 360,
        /// -360 and NaN (whose absolute value is not below 360) throw ArgumentOutOfRangeException.
        /// Rotation is not part of the invalid-state tracking.
        /// </summary>
        internal virtual void SetRotation(double newValue)
        {
            if (Math.Abs(newValue) < 360)
                BaseItem.Rotation = newValue;
            else
                throw new ArgumentOutOfRangeException("Value", "Value can't be 360 degree wight or greater than");
        }
        
        /// <summary>
        /// Get or sets the annotation selection.
        /// </summary>
        [System.ComponentModel.ReadOnly(true), System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Get or sets the annotation selection.")]
        public bool IsSelected
        {
            get { return m_IsSelected; }
        }
        /// <summary>
        /// Changes only the flag; the drawn visual keeps its old selection look until
        /// SetAnnotationSelection runs.
        /// </summary>
        internal void SetIsSelected(bool value)
        {
            m_IsSelected = value;
        }
        
        
       
        /// <summary>
        /// Get or sets the annotation tooltip.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the annotation tooltip."), System.ComponentModel.Category("ICAnnotationObject")]
        public virtual string ToolTip
        {
            get { return BaseItem.ToolTip; }

            // Like Tag below, this rebuilds the collection strings after every write, even one
            // that leaves the value unchanged.
            set 
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.ToolTip != value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.ToolTip = value;
                //update collection tooltip and tag by new value
                UpdateCollectionStrings();
            }
        }

        /// <summary>
        /// Get or sets the annotation tag.
        /// </summary>
        [System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Get or sets the annotation tag.")]
        public virtual string Tag
        {
            
            get{ return BaseItem.Tag; }
             
            set
            {
                if (IsSettingInitialized())
                {
                    if (BaseItem.Tag != value)
                    {
                        SetInValidState(true);
                    }
                }
                BaseItem.Tag = value;
                
                //update collection tooltip and tag by new value
                UpdateCollectionStrings();
            }
        }

        /// <summary>
        /// Both overloads report no hit unless a subclass overrides them, so an annotation that
        /// does not override them can never be picked by a point or a rectangle.
        /// </summary>
        internal virtual bool HitTest(System.Windows.Point point)
        {
            return false;
        }

        internal virtual bool HitTest(ICRectangle rect)
        {
            return false;
        }

        /// <summary>
        /// Truncates the stored coordinates to whole numbers, matching what the X and Y setters
        /// store.
        /// </summary>
        internal virtual System.Windows.Point GetPosition()
        {
            return new System.Windows.Point((int)BaseItem.X, (int)BaseItem.Y);
        }
        /// <summary>
        /// Goes through the X and Y setters, so the truncation and invalid-state rules apply, X
        /// before Y.
        /// </summary>
        internal virtual void SetPosition(System.Windows.Point value)
        {
            X = value.X;
            Y = value.Y;
        }

        /// <summary>
        /// Goes through the Width and Height setters, Width first, so each can mark the annotation
        /// invalid on its own.
        /// </summary>
        internal virtual void SetSize(ICSize newValue)
        {
            Width = newValue.Width;
            Height = newValue.Height;
        }
		/// <summary>
		/// Truncates the stored dimensions to whole numbers, the same way the Width and Height
		/// setters do.
		/// </summary>
		internal virtual ICSize GetSize()
		{
			return new ICSize((int)BaseItem.Width, (int)BaseItem.Height);
		}
        /// <summary>
        /// The flag is set before the visual check, so an annotation that has not been drawn yet
        /// still records its selection.
        /// </summary>
        public void SetAnnotationSelection(bool IsSelected)
        {
            m_IsSelected = IsSelected;

            // Only the exact type AnnotationContainer takes this branch. A subclass of it falls
            // through to the LineContainer cast.
            // Not drawn yet: there is no visual to select.
            if (GetItemTag() == null)
                return;

            if (GetItemTag().GetType() == typeof (AnnotationContainer))
            {
                AnnotationContainer drawAnnotation = (AnnotationContainer) GetItemTag();
                if (drawAnnotation!= null)
                {
                    drawAnnotation.SetSelected(IsSelected);
                }
            }
            else
            {
                // Any tag that is not exactly AnnotationContainer is cast to LineContainer, so a
                // tag of another type throws InvalidCastException here.
                LineContainer drawPolyline = (LineContainer) GetItemTag();
                if (drawPolyline != null)
                {
                    drawPolyline.SetSelected(IsSelected);
                }
            }
        }

        #endregion

        #region Collection side ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

        /// <summary>
        /// What the owning collection (ICAnnotationObjects) hears from an annotation: it was
        /// selected, moved or resized, dropped after an edit, or double clicked.
        /// </summary>
        internal delegate void SelectionChangedEventHandler(ICAnnotationObject abstractedObj);
        /// <summary>
        /// Carries the position and size that were just applied, so a listener does not need to
        /// read them back.
        /// </summary>
        internal delegate void ObjectChangedEventHandler(ICAnnotationObject abstractedObj, System.Windows.Point pointPos, ICSize sizePos);
        internal delegate void ObjectPasteEventHandler(ICAnnotationObject abstractedObj);
        internal delegate void ObjectDeletedEventHandler(ICAnnotationObject abstractedObj);

        /// <summary>
        /// Each callback stays null until the collection subscribes; every raise checks for null,
        /// so an annotation in no collection raises nothing.
        /// </summary>
        private SelectionChangedEventHandler m_SelectionChanged;
        private ObjectChangedEventHandler m_ObjectChanged;
        private ObjectPasteEventHandler m_ObjectPaste;
        private ObjectDeletedEventHandler m_ObjectDeleted;

        /// <summary>
        /// The drawn shape's four notices (press, release, double click, move or resize) are
        /// handed on to the collection: press selects, a move or resize is applied and reported,
        /// release reports the finished edit, a double click is reported as such.
        /// </summary>
        protected ICAnnotationObject()
        {
            // Registers before any subclass constructor body has run; the subclass's AddHandler
            // overrides must be ready to accept handlers at this point.
            AddHandler(new MouseDownDelegate(OnShapeMouseDown));
            AddHandler(new MouseUpDelegate(OnShapeMouseUp));
            AddHandler(new MouseMoveDelegate(OnShapeDoubleClick));
            AddHandler(new SizeUpdateReqDelegate(OnShapeSizeUpdate));
        }

        /// <summary>
        /// A press on the shape is reported to the collection as a selection change.
        /// </summary>
        private void OnShapeMouseDown(ICAnnotationObject sender)
        {
            if (m_SelectionChanged != null)
                m_SelectionChanged(this);
        }

        /// <summary>
        /// A release of the mouse on the shape is passed on to the paste callbacks.
        /// </summary>
        private void OnShapeMouseUp(ICAnnotationObject sender)
        {
            if (m_ObjectPaste != null)
                m_ObjectPaste(this);
        }

        private void OnShapeDoubleClick(ICAnnotationObject sender)
        {
            if (m_ObjectDeleted != null)
                m_ObjectDeleted(this);
        }

        /// <summary>
        /// Applies the position before the size and only then reports, so the collection reads
        /// values that are already stored; the report uses the requested values, which may have
        /// fractions the stored values lack.
        /// </summary>
        private void OnShapeSizeUpdate(ICAnnotationObject item, System.Windows.Point position, ICSize size)
        {
            SetPosition(position);
            SetSize(size);
            if (m_ObjectChanged != null)
                m_ObjectChanged(this, position, size);
        }

        /// <summary>
        /// These are plain delegate combines: adding the same handler twice makes it run twice, and
        /// each removal takes away one occurrence.
        /// </summary>
        internal void AddSelectionChangedEvent(SelectionChangedEventHandler fn) { m_SelectionChanged += fn; }
        internal void RemoveSelectionChangedEvent(SelectionChangedEventHandler fn) { m_SelectionChanged -= fn; }
        internal void AddObjectChangedEvent(ObjectChangedEventHandler fn) { m_ObjectChanged += fn; }
        internal void RemoveObjectChangedEvent(ObjectChangedEventHandler fn) { m_ObjectChanged -= fn; }
        internal void AddObjectPasteEvent(ObjectPasteEventHandler fn) { m_ObjectPaste += fn; }
        internal void RemoveObjectPasteEvent(ObjectPasteEventHandler fn) { m_ObjectPaste -= fn; }
        internal void AddObjectDeletedEvent(ObjectDeletedEventHandler fn) { m_ObjectDeleted += fn; }
        internal void RemoveObjectDeletedEvent(ObjectDeletedEventHandler fn) { m_ObjectDeleted -= fn; }

        /// <summary>
        /// Sets the same field as the AnnotationObjectsContainer setter; it must run before any
        /// change that marks the annotation invalid.
        /// </summary>
        internal void SetAnnotationsObjectsCollection(ICAnnotationObjects collection)
        {
            annotationObjects = collection;
        }

        /// <summary>
        /// The collection this annotation belongs to.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ICAnnotationObjects Parent
        {
            get { return annotationObjects; }
        }

        /// <summary>
        /// The annotation data (the core object) this annotation shows.
        /// </summary>
        internal global::CyraNia.Imaging.Annotations.ICAnnotationObject GetAnnotationObject()
        {
            return BaseItem;
        }

        /// <summary>
        /// Takes over the data of a core annotation object of the same kind.
        /// </summary>
        internal void CloneFrom(global::CyraNia.Imaging.Annotations.ICAnnotationObject source)
        {
            // Stores source itself as the base item through the BaseItem setter, so
            // OnBaseItemChanged runs.
            BaseItem = source;
        }

        /// <summary>
        /// The visual (AnnotationContainer or LineContainer) last drawn for this annotation.
        /// </summary>
        internal object GetAnnotationElement()
        {
            // Returns whatever SetItemTag last stored; this is null until a visual has been drawn.
            return GetItemTag();
        }

        /// <summary>
        /// Gets whether the annotation was changed since it was last committed.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsDirty
        {
            // Reads the invalid flag, so after SetSettingInitialized(true) any changing setter
            // makes this true.
            get { return m_InValidState; }
        }

        internal bool IsChanged()
        {
            return m_InValidState;
        }

        /// <summary>
        /// Unlike SetInValidState, this never touches the collection, so clearing or setting it
        /// here leaves the collection's dirty flag as it is.
        /// </summary>
        internal void SetIsDirty(bool value)
        {
            m_InValidState = value;
        }

        /// <summary>
        /// Changes only the flag, not the visual; use SetAnnotationSelection to update both.
        /// </summary>
        internal void SetSelected(bool value)
        {
            SetIsSelected(value);
        }

        /// <summary>
        /// Gets or sets the automatic size to the text.
        /// </summary>
        [System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Gets or sets the automatic size to the text.")]
        public bool AutoSize
        {
            // Both directions go through the virtual accessors, so subclass overrides of
            // GetAutoSize and SetAutoSize apply here too.
            get { return GetAutoSize(); }
            set { SetAutoSize(value); }
        }

        /// <summary>
        /// Gets or sets the annotation rotation, in degrees.
        /// </summary>
        [System.ComponentModel.Category("ICAnnotationObject"), System.ComponentModel.Description("Gets or sets the annotation rotation.")]
        public double Rotation
        {
            // The setter goes through SetRotation and inherits its range check.
            get { return GetRotation(); }
            set { SetRotation(value); }
        }

        /// <summary>
        /// A property grid has changed the annotation: its visual is brought up to date and the
        /// collection is told the layout changed.
        /// </summary>
        public void RaisePropertyChanged()
        {
            // The strings are rebuilt first; the report then carries the truncated position and
            // size read back from the base item.
            UpdateCollectionStrings();
            if (m_ObjectChanged != null)
                m_ObjectChanged(this, GetPosition(), GetSize());
        }

        #region Drawing side +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

        /// <summary>
        /// The annotation's values by name: those the annotation data (the core object) has are
        /// read from and written to it (a colour as the screen colour), the others are kept here.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> m_LocalValues = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>
        /// Looks up a public property with exactly this name on the base item's runtime type. When
        /// there is none, or no base item, the local dictionary is used, and a name never set there
        /// returns null.
        /// </summary>
        internal object GetValue(string name)
        {
            System.Reflection.PropertyInfo property = BaseItem != null ? BaseItem.GetType().GetProperty(name) : null;
            if (property == null)
                return m_LocalValues.ContainsKey(name) ? m_LocalValues[name] : null;

            // A core colour comes back as a screen colour, so callers never see ICColor from here.
            object value = property.GetValue(BaseItem, null);
            if (value is ICColor)
                return ToColor((ICColor)value);
            return value;
        }

        internal void SetValue(string name, object value)
        {
            // Mirrors GetValue: names that have no matching base-item property are stored, or
            // overwritten, in the local dictionary without any conversion.
            System.Reflection.PropertyInfo property = BaseItem != null ? BaseItem.GetType().GetProperty(name) : null;
            if (property == null)
            {
                m_LocalValues[name] = value;
                return;
            }

            // Screen colours are turned into ICColor before the type check, so a colour can be
            // written to an ICColor property directly.
            if (value is System.Windows.Media.Color)
                value = ToICColor((System.Windows.Media.Color)value);
            // Mismatched values are converted before the store: if the property is a double, an
            // int 3 becomes 3.0; for an enum the value goes through Convert.ToInt64, so 2 or "2"
            // work but a member name as text throws FormatException.
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
                value = property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, Convert.ToInt64(value)) : Convert.ChangeType(value, property.PropertyType);
            property.SetValue(BaseItem, value, null);
        }

        /// <summary>
        /// The same values by name, as an indexer.
        /// </summary>
        internal sealed class ValueBag
        {
            /// <summary>
            /// Holds no values itself; every read and write goes straight to the owner, so any
            /// number of bags over one annotation share the same state.
            /// </summary>
            private readonly ICAnnotationObject m_Owner;

            internal ValueBag(ICAnnotationObject owner)
            {
                m_Owner = owner;
            }

            internal object this[string name]
            {
                get { return m_Owner.GetValue(name); }
                set { m_Owner.SetValue(name, value); }
            }
        }

        internal ValueBag Properties
        {
            // A new wrapper is made on each access; this is cheap because it holds only the owner
            // reference.
            get { return new ValueBag(this); }
        }

        internal ValueBag m_hAnnotationProperties
        {
            get { return new ValueBag(this); }
        }

        // The names of the shape values.
        internal const string _ICLineWidth = "LineWidth";
        /// <summary>
        /// Each name is used exactly as given with GetValue and SetValue; it reaches the base item
        /// only if the base item's runtime type has a public property of that name, otherwise it is
        /// kept in the local dictionary.
        /// </summary>
        internal const string _ICLineColor = "LineColor";
        internal const string _ICHasFill = "Fill";
        internal const string _ICFillColor = "FillColor";
        internal const string _ICFillTransparency = "FillTransparency";
        internal const string _ICOCRResult = "OCRResult";
        internal const string _ICApplyAnnotationOCRSettings = "ApplyAnnotationOCRSettings";
        internal const string _ICAppendData = "AppendData";
        internal const string _ICOCRLanguage = "OCRLanguage";
        internal const string _ICOCRType = "OCRType";
        internal const string _ICWhiteList = "WhiteList";
        internal const string _ICBlackList = "BlackList";

        /// <summary>
        /// A missing colour becomes Transparent, so a null in the data draws nothing instead of
        /// failing.
        /// </summary>
        internal static System.Windows.Media.Color ToColor(ICColor color)
        {
            if (color == null)
                return System.Windows.Media.Colors.Transparent;
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Copies all four channels, so a screen colour run through this and then through ToColor
        /// comes back unchanged.
        /// </summary>
        internal static ICColor ToICColor(System.Windows.Media.Color color)
        {
            ICColor icColor = new ICColor();
            icColor.A = color.A;
            icColor.R = color.R;
            icColor.G = color.G;
            icColor.B = color.B;
            return icColor;
        }

        /// <summary>
        /// The rotation as the quarter turn a container shows: 90 is Right, 180 Flipped, 270 Left.
        /// </summary>
        internal AnnotationRotation GetAnnotationRotation()
        {
            // Rounds to the nearest quarter turn, with halves going to the even count, then wraps
            // the count into 0 to 3, negatives included: -90 gives -1, then 3, so Left. 45 gives
            // 0.5, which rounds to 0, so No; 135 gives 1.5, which rounds to 2, so Flipped; 315
            // gives 3.5, which rounds to 4 and wraps to 0, so No.
            switch (((int)Math.Round(GetRotation() / 90) % 4 + 4) % 4)
            {
                case 1: return AnnotationRotation.Right;
                case 2: return AnnotationRotation.Flipped;
                case 3: return AnnotationRotation.Left;
                default: return AnnotationRotation.No;
            }
        }

        #endregion

        #endregion
    }
}
