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
    internal override void __n8fe73b91bb70e37d9e7bdd15(ICAnnotationObject.t e)
    {
      ICAnnotationObject.t t, t2;
			
			t = m_Selected;
			do
			{
				t2 = t;
				t = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.t>(ref m_Selected, (ICAnnotationObject.t) System.Delegate.Combine((System.Delegate) t2, (System.Delegate) e), t2);
			}
			while (t != t2);
    }
    /// <summary>
    /// Removes a handler from m_Selected with the same compare-and-swap retry; removing a handler
    /// that was never added leaves the list unchanged, and removing the last one leaves the field
    /// null.
    /// </summary>
    internal override void __nbfbd6ebed70d7e8af86ddab5(ICAnnotationObject.t e)
    {
      ICAnnotationObject.t t, t2;
			
			t = m_Selected;
			do
			{
				t2 = t;
				t = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.t>(ref m_Selected, (ICAnnotationObject.t) System.Delegate.Remove((System.Delegate) t2, (System.Delegate) e), t2);
			}
			while (t != t2);
    }
    /// <summary>
    /// Same lock-free add as for m_Selected, applied to the m_Changed list.
    /// </summary>
    internal override void __n8fe73b91bb70e37d9e7bdd15(ICAnnotationObject.q e)
    {
      ICAnnotationObject.q q, q2;
			
			q = m_Changed;
			do
			{
				q2 = q;
				q = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.q>(ref m_Changed, (ICAnnotationObject.q) System.Delegate.Combine((System.Delegate) q2, (System.Delegate) e), q2);
			}
			while (q != q2);
    }
    /// <summary>
    /// Same lock-free remove, applied to the m_Changed list.
    /// </summary>
    internal override void __nbfbd6ebed70d7e8af86ddab5(ICAnnotationObject.q e)
    {
      ICAnnotationObject.q q, q2;
			
			q = m_Changed;
			do
			{
				q2 = q;
				q = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.q>(ref m_Changed, (ICAnnotationObject.q) System.Delegate.Remove((System.Delegate) q2, (System.Delegate) e), q2);
			}
			while (q != q2);
    }
    /// <summary>
    /// Same lock-free add, applied to the m_EditRequested list.
    /// </summary>
    internal override void __n8fe73b91bb70e37d9e7bdd15(ICAnnotationObject.r e)
    {
      ICAnnotationObject.r r, r2;
			
			r = m_EditRequested;
			do
			{
				r2 = r;
				r = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.r>(ref m_EditRequested, (ICAnnotationObject.r) System.Delegate.Combine((System.Delegate) r2, (System.Delegate) e), r2);
			}
			while (r != r2);
    }
    /// <summary>
    /// Same lock-free remove, applied to the m_EditRequested list.
    /// </summary>
    internal override void __nbfbd6ebed70d7e8af86ddab5(ICAnnotationObject.r e)
    {
      ICAnnotationObject.r r, r2;
			
			r = m_EditRequested;
			do
			{
				r2 = r;
				r = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.r>(ref m_EditRequested, (ICAnnotationObject.r) System.Delegate.Remove((System.Delegate) r2, (System.Delegate) e), r2);
			}
			while (r != r2);
    }
    /// <summary>
    /// Same lock-free add, applied to the m_TextEdited list.
    /// </summary>
    internal override void __n8fe73b91bb70e37d9e7bdd15(ICAnnotationObject.s e)
    {
      ICAnnotationObject.s s, s2;
			
			s = m_TextEdited;
			do
			{
				s2 = s;
				s = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.s>(ref m_TextEdited, (ICAnnotationObject.s) System.Delegate.Combine((System.Delegate) s2, (System.Delegate) e), s2);
			}
			while (s != s2);
    }
    /// <summary>
    /// Same lock-free remove, applied to the m_TextEdited list.
    /// </summary>
    internal override void __nbfbd6ebed70d7e8af86ddab5(ICAnnotationObject.s e)
    {
      ICAnnotationObject.s s, s2;
			
			s = m_TextEdited;
			do
			{
				s2 = s;
				s = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.s>(ref m_TextEdited, (ICAnnotationObject.s) System.Delegate.Remove((System.Delegate) s2, (System.Delegate) e), s2);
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
        return (double) global::a.af(lj(), global::d.av(1248118079));
      }
      set
      {
				 // The old value is compared before the store, so the flag below is set only when
				 // the width really changes; assigning the same value leaves it untouched.
				 if (__nbfbd6ebed70d7e8af86ddab5())
				 {
					 if (!global::a.af(lj(), global::d.av(1248118079)).Equals((object) value))
					 {
						 __n8fe73b91bb70e37d9e7bdd15(true);
					 }
				 }

        // Zero and negative widths are rejected after the change check above has already run, so a
        // rejected value can still have set the flag.
        if (value > 0)
          global::a.af(lj(), global::d.av(1248118079), value);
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
        return global::a.ko(lj(), global::d.av(1248118026));
      }
      set
      {
				 // Marks the object only when the new color differs from the stored one.
				 if (__nbfbd6ebed70d7e8af86ddab5())
				 {
					 if (!global::a.ko(lj(), global::d.av(1248118026)).Equals(value))
					 {
						 __n8fe73b91bb70e37d9e7bdd15(true);
					 }
				 }

        global::a.af(lj(), global::d.av(1248118026), value);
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
        return (bool) global::a.af(lj(), global::d.av(1248118138));
      }
      set
      {
				 // Marks the object only when the fill switch actually flips.
				 if (__nbfbd6ebed70d7e8af86ddab5())
				 {
					 if (!global::a.af(lj(), global::d.av(1248118138)).Equals((object) value))
					 {
						 __n8fe73b91bb70e37d9e7bdd15(true);
					 }
				 }

        global::a.af(lj(), global::d.av(1248118138), value);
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
        return global::a.ko(lj(), global::d.av(1248118135));
      }
      set
      {
				 if (__nbfbd6ebed70d7e8af86ddab5())
				 {
					 if (!global::a.ko(lj(), global::d.av(1248118135)).Equals(value))
					 {
						 __n8fe73b91bb70e37d9e7bdd15(true);
					 }
				 }

        global::a.af(lj(), global::d.av(1248118135), value);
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
        return (System.Byte) global::a.af(lj(), global::d.av(1248118119));
      }
      set
      {
				 // Marks the object only when the new byte differs; the value later becomes the
				 // fill color's alpha channel when Fill is on.
				 if (__nbfbd6ebed70d7e8af86ddab5())
				 {
					 if (!global::a.af(lj(), global::d.av(1248118119)).Equals((object) value))
					 {
						 __n8fe73b91bb70e37d9e7bdd15(true);
					 }
				 }

        global::a.af(lj(), global::d.av(1248118119), value);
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
        return global::a.af(lj(), global::d.av(1248118092)) as string;
      }
      set
      {
				 // Calls Equals on the stored text, so the stored text must not be null while the
				 // first check above returns true.
				 if (__nbfbd6ebed70d7e8af86ddab5())
				 {
					 if (!global::a.af(lj(), global::d.av(1248118092)).Equals((object) value))
					 {
						 __n8fe73b91bb70e37d9e7bdd15(true);
					 }
				 }

        global::a.af(lj(), global::d.av(1248118092), value);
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
        return global::a.ko(lj(), global::d.av(1248117995));
      }
      set
      {
				 if (__nbfbd6ebed70d7e8af86ddab5())
				 {
					 if (!global::a.ko(lj(), global::d.av(1248117995)).Equals(value))
					 {
						 __n8fe73b91bb70e37d9e7bdd15(true);
					 }
				 }

        global::a.af(lj(), global::d.av(1248117995), value);
      }
    }
    /// <summary>
    /// Rebuilds the visual from scratch on each call: the previous container is unhooked and
    /// emptied before a new one is created, so the same handlers are never subscribed twice. x is
    /// the zoom factor that scales font size, and y chooses which element of the container goes
    /// onto the canvas.
    /// </summary>
    internal override void __n8fe73b91bb70e37d9e7bdd15(System.Windows.Controls.Canvas e, double x, bool y)
    {
      // Hidden annotations keep their old container untouched and add nothing to the canvas.
      if (!IsVisible)
        return;

      // remove an annotation container if it exists before drawing new one
      if (m_Container != null)
      {
        m_Container.cr(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.o(this.OnContainerChanged));
        m_Container.cr(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.l(this.OnContainerChanged));
        m_Container.cr(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.m(this.OnContainerEditRequested));
        m_Container.cr(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.n(this.OnContainerTextEdited));
        m_Container.ku().Children.Clear();
        m_Container = null;
      }

      // create new annotation container
      m_Container = new AnnotationContainer();
      m_Container.ct(IsProtected);
      m_Container.cq(ToolTip);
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

      m_Container.cq(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.o(this.OnContainerChanged));
      m_Container.cq(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.l(this.OnContainerChanged));
      m_Container.cq(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.m(this.OnContainerEditRequested));
      m_Container.cq(new CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer.n(this.OnContainerTextEdited));

      // add annotation container to canvas children
      __n8fe73b91bb70e37d9e7bdd15((object) m_Container);

      #region Create text label

      // create text label
      m_TextBlock.Text = Text;
      m_TextBlock.FontFamily = new FontFamily(TextFont.FontFamily);
      if (TextFont.IsBold)
        m_TextBlock.FontWeight = FontWeights.Bold;
      if (TextFont.IsItalic)
        m_TextBlock.FontStyle = FontStyles.Italic;
      if (TextFont.IsUnderline)
        m_TextBlock.TextDecorations = TextDecorations.Underline;
      // The stored font size is in image units; for example a size of 12 at zoom 1.5 is shown at
      // 18.
      m_TextBlock.FontSize = TextFont.FontSize * x;
      m_TextBlock.TextWrapping = TextWrapping.Wrap;
      m_TextBlock.Foreground = new SolidColorBrush(TextColor);
      m_TextBlock.HorizontalAlignment = HorizontalAlignment.Stretch;
      m_TextBlock.VerticalAlignment = VerticalAlignment.Stretch;

      #endregion Create text label

      // configure annotation container
      m_Container.cr(IsSelected);
      m_Container.cq(x);
      m_Container.cq(new ICSize(Width, Height));
      m_Container.cq(__nfa3403ef9fb06f5bce13ae4e());
      m_Container.cr(LineWidth);
      m_Container.cq(new SolidColorBrush(LineColor));
			m_Container.cs(!__n1ea3de29e9743c581023e5b8());
      // Writing FillColor goes through its setter, so this step can set the change flag by itself.
      // With Fill on, the fill alpha becomes FillTransparency; with it off, the stored fill color
      // is replaced by transparent, so the earlier color is not kept.
      if (Fill)
      {
				System.Windows.Media.Color fillColor = FillColor;
        fillColor.A = FillTransparency;
        FillColor = fillColor;
      }
      else
        FillColor = Colors.Transparent;

      m_Container.cq((AnnotationContainer.p) __n10eac3471e1377403b83b810());
      m_Container.cr(new SolidColorBrush(FillColor));

      // add text control box into annotation container
      m_Container.ku().Children.Add(m_TextBlock);

      // bind annotation object
      m_Container.cq().Tag = this;

      // add AnnotationContainer in Children of the Canvas object
      if (!y)
        e.Children.Add(m_Container.cq());
      else
        e.Children.Add(m_Container.lg());

      // Runs last, after the container is on the canvas.
      __nbfbd6ebed70d7e8af86ddab5(true);
    }
    /// <summary>
    /// Refreshes size, position and tooltip of an existing container without rebuilding it; does
    /// nothing before the first draw.
    /// </summary>
    internal override void __ndcd16db9235bdd11cffda995()
    {
      // if annotation container exist
      if (m_Container != null)
      {
        // update annotation container
        m_Container.cq(new ICSize(this.Width, Height));
        m_Container.cq(__nfa3403ef9fb06f5bce13ae4e());
        m_Container.cq(ToolTip);
        m_Container.lh();
      }
    }

    /// <summary>
    /// Copies the font into the object returned by lj(), comparing first so the flag is set only
    /// when the font differs.
    /// </summary>
    internal override void __n5363799cf686c9ce7e916e91()
    {
      if (TextFont != null)
      {
        if (__nbfbd6ebed70d7e8af86ddab5())
        {
          // update text font
          if (!TextFont.du().Equals((lj() as CyraNia.Imaging.Annotations.Objects.ICTextAnnotation).TextFont))
          {
            __n8fe73b91bb70e37d9e7bdd15(true);
          }
        }

        TextFont.du((lj() as CyraNia.Imaging.Annotations.Objects.ICTextAnnotation).TextFont);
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
        m_Container.ku().Children.Clear();

        // create text box
        m_TextBox.Text = Text;
        // Bold and italic are only ever switched on here, never reset, so clearing them on the
        // font does not clear them on a control that already showed them.
        if (TextFont.IsBold)
          m_TextBox.FontWeight = FontWeights.Bold;
        if (TextFont.IsItalic)
          m_TextBox.FontStyle = FontStyles.Italic;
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
        m_Container.ku().Children.Add(m_TextBox);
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
				m_Container.ku().Children.Clear();

				// update text label
				m_TextBlock.Text = Text;
				// Bold and italic only ever turn on here as well; underline is not reapplied on
				// this path.
				if (TextFont.IsBold)
					m_TextBlock.FontWeight = FontWeights.Bold;
				if (TextFont.IsItalic)
					m_TextBlock.FontStyle = FontStyles.Italic;
				m_TextBlock.FontSize = TextFont.FontSize * m_ZoomFactor;
				m_TextBlock.TextWrapping = TextWrapping.Wrap;
				m_TextBlock.Foreground = new SolidColorBrush(TextColor);
				m_TextBlock.HorizontalAlignment = HorizontalAlignment.Stretch;
				m_TextBlock.VerticalAlignment = VerticalAlignment.Stretch;

				// add text label into annotation container 
				m_Container.ku().Children.Add(m_TextBlock);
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

    void OnContainerChanged(CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer e)
    {
      // select this object
      if (!IsSelected)
      {
        // Raises m_Selected only on the change from unselected to selected; clicks on an already
        // selected note do not raise it again.
        db(true);

          // trigger event
          if (m_Selected != null)
          {
            m_Selected(this);
          }
      }
    }
    void OnContainerEditRequested(CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer e)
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
    void OnContainerChanged(CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer e, ICSize x, Point y)
    {
      // update container size
      __n1f40c30df088ae3a72d35d71(y);
      __n8fe73b91bb70e37d9e7bdd15(x);

      // trigger event
      if (m_Changed != null)
      {
        m_Changed(this, y, x);
      }
    }
    void OnContainerTextEdited(CyraNia.SL.Imaging.Annotations.Objects.AnnotationContainer e)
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
    private ICAnnotationObject.t m_Selected;
    private ICAnnotationObject.q m_Changed;
    private ICAnnotationObject.r m_EditRequested;
    private ICAnnotationObject.s m_TextEdited;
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
      // The paired object is handed over first because property reads and writes go through lj().
      da(annotation);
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
      m_TextFont.du(annotation.TextFont);
      // set annotation type enumeration value
      da(AnnotationType.TextAnnotation);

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
