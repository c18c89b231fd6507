using System;
using System.Runtime;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Threading;
using ICThread = System.Threading.Thread;

using CyraNia.SL.Utilities;

using CyraNia.Imaging.Annotations.Objects;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
  /// <summary>
  /// The Text Annotation is class that provides properties and methods (inherited from ICAnnotationObject class) returning, or changing text properties of annotation.
  /// The individual properties of this object can be set programmatically or visually on the graphical interface of container by mouse clicking to them. 
  /// This way helps to enable accomplishment of text changes limited to annotation objects contained in ICAnnotation annotation container which
  /// belong to ICAnnotationCollection object and it becomes accessible through its use.
  /// All classes for the annotation objects are inherited from the ICAnnotationObject class.
  /// </summary>
  public class ICTextAnnotation : ICAnnotationObject
  {
    /// <summary>
    /// Adds a handler to m_Selected with a compare-and-swap loop: Delegate.Combine builds a new
    /// list from the snapshot, and the swap only lands if no other thread replaced the field
    /// meanwhile, otherwise it retries with the fresh value so no subscription is lost.
    /// </summary>
    internal override void AddHandler(ICAnnotationObject.MouseDownDelegate e)
    {
      ICAnnotationObject.MouseDownDelegate t, t2;
			
			t = m_Selected;
			do
			{
				t2 = t;
				t = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.MouseDownDelegate>(ref m_Selected, (ICAnnotationObject.MouseDownDelegate) System.Delegate.Combine((System.Delegate) t2, (System.Delegate) e), t2);
			}
			while (t != t2);
    }
    /// <summary>
    /// Removes a handler from m_Selected with the same compare-and-swap retry; removing a handler
    /// that was never added leaves the list unchanged, and removing the last one leaves the field
    /// null.
    /// </summary>
    internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate e)
    {
      ICAnnotationObject.MouseDownDelegate t, t2;
			
			t = m_Selected;
			do
			{
				t2 = t;
				t = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.MouseDownDelegate>(ref m_Selected, (ICAnnotationObject.MouseDownDelegate) System.Delegate.Remove((System.Delegate) t2, (System.Delegate) e), t2);
			}
			while (t != t2);
    }
    /// <summary>
    /// Same lock-free add as for m_Selected, applied to the m_Changed list.
    /// </summary>
    internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate e)
    {
      ICAnnotationObject.SizeUpdateReqDelegate q, q2;
			
			q = m_Changed;
			do
			{
				q2 = q;
				q = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.SizeUpdateReqDelegate>(ref m_Changed, (ICAnnotationObject.SizeUpdateReqDelegate) System.Delegate.Combine((System.Delegate) q2, (System.Delegate) e), q2);
			}
			while (q != q2);
    }
    /// <summary>
    /// Same lock-free remove, applied to the m_Changed list.
    /// </summary>
    internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate e)
    {
      ICAnnotationObject.SizeUpdateReqDelegate q, q2;
			
			q = m_Changed;
			do
			{
				q2 = q;
				q = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.SizeUpdateReqDelegate>(ref m_Changed, (ICAnnotationObject.SizeUpdateReqDelegate) System.Delegate.Remove((System.Delegate) q2, (System.Delegate) e), q2);
			}
			while (q != q2);
    }
    /// <summary>
    /// Same lock-free add, applied to the m_EditRequested list.
    /// </summary>
    internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate e)
    {
      ICAnnotationObject.MouseMoveDelegate r, r2;
			
			r = m_EditRequested;
			do
			{
				r2 = r;
				r = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.MouseMoveDelegate>(ref m_EditRequested, (ICAnnotationObject.MouseMoveDelegate) System.Delegate.Combine((System.Delegate) r2, (System.Delegate) e), r2);
			}
			while (r != r2);
    }
    /// <summary>
    /// Same lock-free remove, applied to the m_EditRequested list.
    /// </summary>
    internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate e)
    {
      ICAnnotationObject.MouseMoveDelegate r, r2;
			
			r = m_EditRequested;
			do
			{
				r2 = r;
				r = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.MouseMoveDelegate>(ref m_EditRequested, (ICAnnotationObject.MouseMoveDelegate) System.Delegate.Remove((System.Delegate) r2, (System.Delegate) e), r2);
			}
			while (r != r2);
    }
    /// <summary>
    /// Same lock-free add, applied to the m_TextEdited list.
    /// </summary>
    internal override void AddHandler(ICAnnotationObject.MouseUpDelegate e)
    {
      ICAnnotationObject.MouseUpDelegate s, s2;
			
			s = m_TextEdited;
			do
			{
				s2 = s;
				s = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.MouseUpDelegate>(ref m_TextEdited, (ICAnnotationObject.MouseUpDelegate) System.Delegate.Combine((System.Delegate) s2, (System.Delegate) e), s2);
			}
			while (s != s2);
    }
    /// <summary>
    /// Same lock-free remove, applied to the m_TextEdited list.
    /// </summary>
    internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate e)
    {
      ICAnnotationObject.MouseUpDelegate s, s2;
			
			s = m_TextEdited;
			do
			{
				s2 = s;
				s = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.MouseUpDelegate>(ref m_TextEdited, (ICAnnotationObject.MouseUpDelegate) System.Delegate.Remove((System.Delegate) s2, (System.Delegate) e), s2);
			}
			while (s != s2);
    }
    /// <summary>
    /// Gets or sets the border line width of text annotation object.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation border line width.")]
    public virtual double LineWidth
    {
      get
      {
        return (double) global::a.af(BaseItem, global::d.av(1248118079));
      }
      set
      {
				 // The old value is compared before the store, so the flag below is set only when
				 // the width really changes; assigning the same value leaves it untouched.
				 if (IsSettingInitialized())
				 {
					 if (!global::a.af(BaseItem, global::d.av(1248118079)).Equals((object) value))
					 {
						 SetInValidState(true);
					 }
				 }

        // Zero and negative widths are rejected after the change check above has already run, so a
        // rejected value can still have set the flag.
        if (value > 0)
          global::a.af(BaseItem, global::d.av(1248118079), value);
        else throw new System.ArgumentOutOfRangeException(global::d.av(1248118079), global::d.av(1248118063));
      }
    }
    /// <summary>
    /// Gets or sets the border line color of text annotation object.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation border line color.")]
    public virtual Color LineColor
    {
      get
      {
        return global::a.ko(BaseItem, global::d.av(1248118026));
      }
      set
      {
				 // Marks the object only when the new color differs from the stored one.
				 if (IsSettingInitialized())
				 {
					 if (!global::a.ko(BaseItem, global::d.av(1248118026)).Equals(value))
					 {
						 SetInValidState(true);
					 }
				 }

        global::a.af(BaseItem, global::d.av(1248118026), value);
      }
    }
    /// <summary>
    /// Gets or sets the area fill enabled of text annotation object.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation has back color.")]
    public virtual bool Fill
    {
      get
      {
        return (bool) global::a.af(BaseItem, global::d.av(1248118138));
      }
      set
      {
				 // Marks the object only when the fill switch actually flips.
				 if (IsSettingInitialized())
				 {
					 if (!global::a.af(BaseItem, global::d.av(1248118138)).Equals((object) value))
					 {
						 SetInValidState(true);
					 }
				 }

        global::a.af(BaseItem, global::d.av(1248118138), value);
      }
    }

    /// <summary>
    /// Gets or sets the color .NET class of the area of the text annotation object.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation fill color.")]
    public virtual Color FillColor
    {
      get
      {
        return global::a.ko(BaseItem, global::d.av(1248118135));
      }
      set
      {
				 if (IsSettingInitialized())
				 {
					 if (!global::a.ko(BaseItem, global::d.av(1248118135)).Equals(value))
					 {
						 SetInValidState(true);
					 }
				 }

        global::a.af(BaseItem, global::d.av(1248118135), value);
      }
    }
    /// <summary>
    /// Gets or sets the level of transparency of the text annotation area.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation fill transparency.")]
    public virtual System.Byte FillTransparency
    {
      get
      {
        return (System.Byte) global::a.af(BaseItem, global::d.av(1248118119));
      }
      set
      {
				 // Marks the object only when the new byte differs; the value later becomes the
				 // fill color's alpha channel when Fill is on.
				 if (IsSettingInitialized())
				 {
					 if (!global::a.af(BaseItem, global::d.av(1248118119)).Equals((object) value))
					 {
						 SetInValidState(true);
					 }
				 }

        global::a.af(BaseItem, global::d.av(1248118119), value);
      }
    }
    /// <summary>
    /// Gets or sets text annotation ICFont object.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation text font.")]
    public ICFont TextFont
    {
      get
      {
        return this.m_TextFont;
      }
      set
      {
        m_TextFont = value;
      }
    }
    /// <summary>
    /// Gets or sets text of text annotation.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation text.")]
    public string Text
    {
      get
      {
        return global::a.af(BaseItem, global::d.av(1248118092)) as string;
      }
      set
      {
				 // Calls Equals on the stored text, so the stored text must not be null while the
				 // first check above returns true.
				 if (IsSettingInitialized())
				 {
					 if (!global::a.af(BaseItem, global::d.av(1248118092)).Equals((object) value))
					 {
						 SetInValidState(true);
					 }
				 }

        global::a.af(BaseItem, global::d.av(1248118092), value);
      }
    }
    /// <summary>
    /// Gets boolean value of edit text enabled.
    /// </summary>
    [Category("ICTextAnnotation"),
      Description("Gets the annotation text edit is enabled.")]
    public bool IsEditTextEnabled
    {
      get
      {
        return this.m_IsEditTextEnabled;
      }
    }
    /// <summary>
    /// Gets or sets the text color .NET class of the text annotation object.
    /// </summary>
    [Category("ICTextAnnotation"),
    Description("Get or sets the annotation text color.")]
    public Color TextColor
    {
      get
      {
        return global::a.ko(BaseItem, global::d.av(1248117995));
      }
      set
      {
				 if (IsSettingInitialized())
				 {
					 if (!global::a.ko(BaseItem, global::d.av(1248117995)).Equals(value))
					 {
						 SetInValidState(true);
					 }
				 }

        global::a.af(BaseItem, global::d.av(1248117995), value);
      }
    }
    /// <summary>
    /// Rebuilds the visual from scratch on each call: the previous container is unhooked and
    /// emptied before a new one is created, so the same handlers are never subscribed twice. x is
    /// the zoom factor that scales font size, and y chooses which element of the container goes
    /// onto the canvas.
    /// </summary>
    internal override void Draw(System.Windows.Controls.Canvas e, double x, bool y)
    {
      // Hidden annotations keep their old container untouched and add nothing to the canvas.
      if (!IsVisible)
        return;

      // remove an annotation container if it exists before drawing new one
      if (m_Container != null)
      {
        m_Container.MouseLeftButtonDown -= new AnnotationContainer.AnnotationDelegate(this.OnContainerChanged);
        m_Container.DragDeltaMoveChanged -= new AnnotationContainer.AnnotationMoveHandler(this.OnContainerChanged);
        m_Container.DblClicked -= new AnnotationContainer.AnnotationDoubleClickHandler(this.OnContainerEditRequested);
        m_Container.DragCompleted -= new AnnotationContainer.AnnotationDragCompletedHandler(this.OnContainerTextEdited);
        m_Container.ContentGrid.Children.Clear();
        m_Container = null;
      }

      // create new annotation container
      m_Container = new AnnotationContainer();
      m_Container.Locked = IsProtected;
      m_Container.ToolTipText = ToolTip;
      // Kept so that later edit-mode switches can scale the font without being passed the zoom
      // again.
      m_ZoomFactor = x;

      // m_TextFont cannot be null
      if (TextFont == null)
      {
        // The font fields are read just below, so a missing font is replaced by a default one
        // first.
        TextFont = new ICFont();
      }

      m_Container.MouseLeftButtonDown += new AnnotationContainer.AnnotationDelegate(this.OnContainerChanged);
      m_Container.DragDeltaMoveChanged += new AnnotationContainer.AnnotationMoveHandler(this.OnContainerChanged);
      m_Container.DblClicked += new AnnotationContainer.AnnotationDoubleClickHandler(this.OnContainerEditRequested);
      m_Container.DragCompleted += new AnnotationContainer.AnnotationDragCompletedHandler(this.OnContainerTextEdited);

      // add annotation container to canvas children
      SetItemTag((object) m_Container);

      #region Create text label

      // create text label
      m_TextBlock.Text = Text;
      m_TextBlock.FontFamily = new FontFamily(TextFont.FontFamily);
      if (TextFont.IsBold)
        m_TextBlock.FontWeight = FontWeights.Bold;
      else
        m_TextBlock.FontWeight = FontWeights.Normal;
      if (TextFont.IsItalic)
        m_TextBlock.FontStyle = FontStyles.Italic;
      else
        m_TextBlock.FontStyle = FontStyles.Normal;
      if (TextFont.IsUnderline)
        m_TextBlock.TextDecorations = TextDecorations.Underline;
      else
        m_TextBlock.TextDecorations = null;
      // The stored font size is in image units; for example a size of 12 at zoom 1.5 is shown at
      // 18.
      m_TextBlock.FontSize = TextFont.FontSize * x;
      m_TextBlock.TextWrapping = TextWrapping.Wrap;
      m_TextBlock.Foreground = new SolidColorBrush(TextColor);
      m_TextBlock.HorizontalAlignment = HorizontalAlignment.Stretch;
      m_TextBlock.VerticalAlignment = VerticalAlignment.Stretch;

      #endregion Create text label

      // configure annotation container
      m_Container.ShowControlParts = IsSelected;
      m_Container.ZoomFactor = x;
      m_Container.ViewableSize = new ICSize(Width, Height);
      m_Container.Position = GetPosition();
      m_Container.BorderWidth = LineWidth;
      m_Container.OutlineBrush = new SolidColorBrush(LineColor);
			m_Container.Resizable = !GetAutoSize();
      // Writing FillColor goes through its setter, so this step can set the change flag by itself.
      // With Fill on, the fill alpha becomes FillTransparency; with it off, the fill is drawn
      // transparent and the stored fill color is kept.
      if (Fill)
      {
				System.Windows.Media.Color fillColor = FillColor;
        fillColor.A = FillTransparency;
        FillColor = fillColor;
      }

      m_Container.Rotation = GetAnnotationRotation();
      m_Container.FillBrush = new SolidColorBrush(Fill ? FillColor : Colors.Transparent);

      // add text control box into annotation container
      m_Container.ContentGrid.Children.Add(m_TextBlock);

      // bind annotation object
      m_Container.Container.Tag = this;

      // add AnnotationContainer in Children of the Canvas object
      if (!y)
        e.Children.Add(m_Container.Container);
      else
        e.Children.Add(m_Container.Container);

      // Runs last, after the container is on the canvas.
      m_Container.UpdatePosition();
      SetSettingInitialized(true);
    }
    /// <summary>
    /// Refreshes size, position and tooltip of an existing container without rebuilding it; does
    /// nothing before the first draw.
    /// </summary>
    internal override void UpdateCollectionStrings()
    {
      // if annotation container exist
      if (m_Container != null)
      {
        // update annotation container
        m_Container.ViewableSize = new ICSize(this.Width, Height);
        m_Container.Position = GetPosition();
        m_Container.ToolTipText = ToolTip;
        m_Container.UpdatePosition();
      }
    }

    /// <summary>
    /// Copies the font into the object returned by BaseItem, comparing first so the flag is set only
    /// when the font differs.
    /// </summary>
    internal override void OnBaseItemChanged()
    {
      if (TextFont != null)
      {
        if (IsSettingInitialized())
        {
          // update text font
          if (!TextFont._GetNative().Equals((BaseItem as CyraNia.Imaging.Annotations.Objects.ICTextAnnotation).TextFont))
          {
            SetInValidState(true);
          }
        }

        TextFont._SetNative((BaseItem as CyraNia.Imaging.Annotations.Objects.ICTextAnnotation).TextFont);
      }
    }
    /// <summary>
    /// Enables text editing.
    /// </summary>
    public void EnableTextEdit()
    {
      // if annotation container exist and annotation is not set as protected
      if ((m_Container != null) && (!m_IsEditTextEnabled) && (!IsProtected))
      {
        // clear children
        m_Container.ContentGrid.Children.Clear();

        // create text box
        m_TextBox.Text = Text;
        if (TextFont.IsBold)
          m_TextBox.FontWeight = FontWeights.Bold;
        else
          m_TextBox.FontWeight = FontWeights.Normal;
        if (TextFont.IsItalic)
          m_TextBox.FontStyle = FontStyles.Italic;
        else
          m_TextBox.FontStyle = FontStyles.Normal;
        m_TextBox.AcceptsReturn = true;
        m_TextBox.BorderThickness = new System.Windows.Thickness(0);
        m_TextBox.Background = new SolidColorBrush(Colors.Transparent);
        // Uses the zoom from the last draw so the edit box matches the label size.
        m_TextBox.FontSize = TextFont.FontSize * m_ZoomFactor;
        m_TextBox.TextWrapping = TextWrapping.Wrap;
        m_TextBox.Foreground = new SolidColorBrush(TextColor);
        m_TextBox.HorizontalAlignment = HorizontalAlignment.Stretch;
        m_TextBox.VerticalAlignment = VerticalAlignment.Stretch;
        // Selecting all the text before focus lets the first keystroke replace the whole text.
        m_TextBox.SelectAll();

        // add text box into annotation container 
        m_Container.ContentGrid.Children.Add(m_TextBox);
        // Each keystroke writes back to Text through the TextChanged handler set up in the
        // constructor, so Text is already current when editing ends.
        m_TextBox.Focus();
        m_IsEditTextEnabled = true;
      }
    }
		/// <summary>
		/// Disables text editing.
		/// </summary>
    public void DisableTextEdit()
    {
      // if annotation container exist and is text edit enabled
			if ((m_Container != null) && (m_IsEditTextEnabled))
			{
				// check whether the text was changed
				bool textChanged = (m_TextBlock.Text != Text);

				// clear children
				m_Container.ContentGrid.Children.Clear();

				// update text label
				m_TextBlock.Text = Text;
				// Underline is not reapplied on this path.
				if (TextFont.IsBold)
					m_TextBlock.FontWeight = FontWeights.Bold;
				else
					m_TextBlock.FontWeight = FontWeights.Normal;
				if (TextFont.IsItalic)
					m_TextBlock.FontStyle = FontStyles.Italic;
				else
					m_TextBlock.FontStyle = FontStyles.Normal;
				m_TextBlock.FontSize = TextFont.FontSize * m_ZoomFactor;
				m_TextBlock.TextWrapping = TextWrapping.Wrap;
				m_TextBlock.Foreground = new SolidColorBrush(TextColor);
				m_TextBlock.HorizontalAlignment = HorizontalAlignment.Stretch;
				m_TextBlock.VerticalAlignment = VerticalAlignment.Stretch;

				// add text label into annotation container 
				m_Container.ContentGrid.Children.Add(m_TextBlock);
        // disable text edit
        m_IsEditTextEnabled = false;

				// trigger event
				if (textChanged && m_TextEdited != null)
				{
          // Fires only when the label's old text differs from Text, so ending an edit without
          // changes raises nothing.
          m_TextEdited(this);
				}
			}
    }

    void OnContainerChanged(AnnotationContainer e)
    {
      // select this object
      if (!IsSelected)
      {
        // Raises m_Selected only on the change from unselected to selected; clicks on an already
        // selected note do not raise it again.
        SetIsSelected(true);

          // trigger event
          if (m_Selected != null)
          {
            m_Selected(this);
          }
      }
    }
    void OnContainerEditRequested(AnnotationContainer e)
    {
      // trigger event
      if (m_EditRequested != null)
      {
        // Listeners are told before the text box replaces the label.
        m_EditRequested(this);
      }
      // enable text edit
      EnableTextEdit();
    }
    /// <summary>
    /// Position is applied before size, and both are stored before listeners run, so handlers see
    /// the new bounds.
    /// </summary>
    void OnContainerChanged(AnnotationContainer e, ICSize x, Point y)
    {
      // update container size
      SetPosition(y);
      SetSize(x);

      // trigger event
      if (m_Changed != null)
      {
        m_Changed(this, y, x);
      }
    }
    void OnContainerTextEdited(AnnotationContainer e)
    {
      // trigger event
      if (m_TextEdited != null)
      {
        m_TextEdited(this);
      }
    }

    private AnnotationContainer m_Container;
    private bool m_IsEditTextEnabled;
    private ICFont m_TextFont;
    private ICAnnotationObject.MouseDownDelegate m_Selected;
    private ICAnnotationObject.SizeUpdateReqDelegate m_Changed;
    private ICAnnotationObject.MouseMoveDelegate m_EditRequested;
    private ICAnnotationObject.MouseUpDelegate m_TextEdited;
    private System.Windows.Controls.TextBlock m_TextBlock = 
			new System.Windows.Controls.TextBlock();
    private System.Windows.Controls.TextBox m_TextBox = 
			new System.Windows.Controls.TextBox();
    /// <summary>
    /// Starts at 1 so edit mode before any draw uses the font size unscaled.
    /// </summary>
    private double m_ZoomFactor = 1;
    /// <summary>
    /// Creates an instance of the ICTextAnnotation class.
    /// </summary>
    public ICTextAnnotation()
    {
      CyraNia.Imaging.Annotations.Objects.ICTextAnnotation annotation = 
				new CyraNia.Imaging.Annotations.Objects.ICTextAnnotation();
      // The paired object is handed over first because property reads and writes go through BaseItem.
      BaseItem = annotation;
      // if the current culture is right to left
			if (Helper.IsCultureRightToLeft(ICThread.CurrentThread.CurrentCulture))
      {
        // Both controls follow the thread culture when the annotation is created; a later culture
        // change does not update them.
        m_TextBlock.FlowDirection = FlowDirection.RightToLeft;
        m_TextBox.FlowDirection = FlowDirection.RightToLeft;
      }

      // create text font instance
      m_TextFont = new ICFont();
      // Copies the default font into a separate ICFont, so changes to this font do not alter the
      // paired object's font until it is copied back.
      m_TextFont._SetNative(annotation.TextFont);
      // set annotation type enumeration value
      SetAnnotationObjectType(AnnotationType.TextAnnotation);

      // set event handler for text changing
      m_TextBox.TextChanged += new TextChangedEventHandler(this.m_TextBox_TextChanged);
    }
    private void m_TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
      // update text
      Text = m_TextBox.Text;
    }
  }
}
