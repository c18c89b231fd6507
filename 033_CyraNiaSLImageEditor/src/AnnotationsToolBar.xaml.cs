/*
 * Turns clicks on the annotation toolbar's buttons into seven public events, so the code hosting
 * the control can act without reaching into its buttons. Each private click handler reads the
 * matching backing delegate field and, if anyone has subscribed, calls it with the clicked button
 * as sender and the original routed arguments. Subscriptions change those same fields through add
 * and remove accessors that retry a compare-and-swap until no other thread has replaced the field
 * in between. Separately, hovering raises the control's opacity and leaving lowers it, so the bar
 * stays faint until the pointer is over it.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyraNia.SL.ImageEditor
{
    public partial class AnnotationsToolBar : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the layout declared in the paired markup, which holds the
        /// buttons and hover handlers; it must run before any of those children exist.
        /// </summary>
        public AnnotationsToolBar() => InitializeComponent();

        /// <summary>
        /// Backing store for AddNotesButtonClick: a multicast delegate that is null until the first
        /// handler subscribes. DebuggerBrowsable hides the raw field, so debugger views list only
        /// the event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AddNotesButtonClickHandler AddNotesButtonClickEvent;
        /// <summary>
        /// Same shape as a routed click handler, so subscribers receive the button that was clicked
        /// and its unchanged event arguments.
        /// </summary>
        public delegate void AddNotesButtonClickHandler(object sender, RoutedEventArgs e);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AddStampButtonClickHandler AddStampButtonClickEvent;
        public delegate void AddStampButtonClickHandler(object sender, RoutedEventArgs e);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AddHighlightButtonClickHandler AddHighlightButtonClickEvent;
        public delegate void AddHighlightButtonClickHandler(object sender, RoutedEventArgs e);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AddHideButtonClickHandler AddHideButtonClickEvent;
        public delegate void AddHideButtonClickHandler(object sender, RoutedEventArgs e);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AddEllipseButtonClickHandler AddEllipseButtonClickEvent;
        public delegate void AddEllipseButtonClickHandler(object sender, RoutedEventArgs e);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AddEmbeddedImageButtonClickHandler AddEmbeddedImageButtonClickEvent;
        public delegate void AddEmbeddedImageButtonClickHandler(object sender, RoutedEventArgs e);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SaveAnnotationsButtonClickHandler SaveAnnotationsButtonClickEvent;
        public delegate void SaveAnnotationsButtonClickHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// Explicit accessors make subscribing safe across threads without a lock. Every event
        /// below repeats this pattern on its own field, so any change here should be copied to all
        /// seven.
        /// </summary>
        public event AddNotesButtonClickHandler AddNotesButtonClick
        {
            add
            {
                // Snapshot of the current list; each pass of the loop builds a new list from this
                // snapshot and never edits the shared field in place.
                AddNotesButtonClickHandler eventHandler = AddNotesButtonClickEvent;
                AddNotesButtonClickHandler eventHandler2;
                // Retry loop: two threads adding A and B to an empty list both read null; one
                // writes A, the other's swap fails and returns A, and its next pass builds A+B, so
                // neither handler is lost.
                do
                {
                    eventHandler2 = eventHandler;
                    // Combine with a null snapshot returns just the new handler. Combining with a
                    // null handler returns the snapshot unchanged, so subscribing null adds
                    // nothing.
                    AddNotesButtonClickHandler value2 = (AddNotesButtonClickHandler)Delegate.Combine(eventHandler2, value);
                    // Writes the new list only if the field still holds the snapshot. The return
                    // value is whatever the field held, which the loop condition compares with the
                    // snapshot to decide whether to retry.
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddNotesButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                // Removal uses the same snapshot-and-swap retry, so it cannot overwrite a
                // subscription added concurrently by another thread.
                AddNotesButtonClickHandler eventHandler = AddNotesButtonClickEvent;
                AddNotesButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Remove drops the last occurrence of the handler. If the handler was never
                    // added, the same list comes back and the swap writes it unchanged; removing
                    // the only handler leaves null.
                    AddNotesButtonClickHandler value2 = (AddNotesButtonClickHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddNotesButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as AddNotesButtonClick, applied to
        /// AddStampButtonClickEvent.
        /// </summary>
        public event AddStampButtonClickHandler AddStampButtonClick
        {
            add
            {
                AddStampButtonClickHandler eventHandler = AddStampButtonClickEvent;
                AddStampButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddStampButtonClickHandler value2 = (AddStampButtonClickHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddStampButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                AddStampButtonClickHandler eventHandler = AddStampButtonClickEvent;
                AddStampButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddStampButtonClickHandler value2 = (AddStampButtonClickHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddStampButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free pattern, applied to AddHighlightButtonClickEvent.
        /// </summary>
        public event AddHighlightButtonClickHandler AddHighlightButtonClick
        {
            add
            {
                AddHighlightButtonClickHandler eventHandler = AddHighlightButtonClickEvent;
                AddHighlightButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddHighlightButtonClickHandler value2 = (AddHighlightButtonClickHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddHighlightButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                AddHighlightButtonClickHandler eventHandler = AddHighlightButtonClickEvent;
                AddHighlightButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddHighlightButtonClickHandler value2 = (AddHighlightButtonClickHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddHighlightButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free pattern, applied to AddHideButtonClickEvent.
        /// </summary>
        public event AddHideButtonClickHandler AddHideButtonClick
        {
            add
            {
                AddHideButtonClickHandler eventHandler = AddHideButtonClickEvent;
                AddHideButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddHideButtonClickHandler value2 = (AddHideButtonClickHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddHideButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                AddHideButtonClickHandler eventHandler = AddHideButtonClickEvent;
                AddHideButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddHideButtonClickHandler value2 = (AddHideButtonClickHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddHideButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free pattern, applied to AddEllipseButtonClickEvent.
        /// </summary>
        public event AddEllipseButtonClickHandler AddEllipseButtonClick
        {
            add
            {
                AddEllipseButtonClickHandler eventHandler = AddEllipseButtonClickEvent;
                AddEllipseButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddEllipseButtonClickHandler value2 = (AddEllipseButtonClickHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddEllipseButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                AddEllipseButtonClickHandler eventHandler = AddEllipseButtonClickEvent;
                AddEllipseButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddEllipseButtonClickHandler value2 = (AddEllipseButtonClickHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddEllipseButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free pattern, applied to AddEmbeddedImageButtonClickEvent.
        /// </summary>
        public event AddEmbeddedImageButtonClickHandler AddEmbeddedImageButtonClick
        {
            add
            {
                AddEmbeddedImageButtonClickHandler eventHandler = AddEmbeddedImageButtonClickEvent;
                AddEmbeddedImageButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddEmbeddedImageButtonClickHandler value2 = (AddEmbeddedImageButtonClickHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddEmbeddedImageButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                AddEmbeddedImageButtonClickHandler eventHandler = AddEmbeddedImageButtonClickEvent;
                AddEmbeddedImageButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    AddEmbeddedImageButtonClickHandler value2 = (AddEmbeddedImageButtonClickHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref AddEmbeddedImageButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free pattern, applied to SaveAnnotationsButtonClickEvent.
        /// </summary>
        public event SaveAnnotationsButtonClickHandler SaveAnnotationsButtonClick
        {
            add
            {
                SaveAnnotationsButtonClickHandler eventHandler = SaveAnnotationsButtonClickEvent;
                SaveAnnotationsButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    SaveAnnotationsButtonClickHandler value2 = (SaveAnnotationsButtonClickHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref SaveAnnotationsButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                SaveAnnotationsButtonClickHandler eventHandler = SaveAnnotationsButtonClickEvent;
                SaveAnnotationsButtonClickHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    SaveAnnotationsButtonClickHandler value2 = (SaveAnnotationsButtonClickHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref SaveAnnotationsButtonClickEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Hover handlers set Opacity directly, with no animation, so the change is immediate.
        /// </summary>
        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // 0.7 on entry lets the buttons read clearly while still showing the image behind the
            // bar.
            Opacity = 0.7;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // 0.2 on exit fades the bar back so it covers less of the content beneath it.
            Opacity = 0.2;
        }

        /// <summary>
        /// Raises AddNotesButtonClick; the remaining click handlers below follow the same two steps
        /// for their own events.
        /// </summary>
        private void btnAddNote_Click(object sender, RoutedEventArgs e)
        {
            // The field is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            AddNotesButtonClickHandler eventHandler = AddNotesButtonClickEvent;
            // The null-conditional call makes a click with no subscribers do nothing.
            // GetObjectValue hands back a reference-type sender unchanged, so subscribers get the
            // actual button object.
            eventHandler?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// The button named btnAddStamps raises AddStampButtonClick.
        /// </summary>
        private void btnAddStamps_Click(object sender, RoutedEventArgs e)
        {
            AddStampButtonClickHandler eventHandler = AddStampButtonClickEvent;
            eventHandler?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// Forwards the highlight button's click to AddHighlightButtonClick subscribers.
        /// </summary>
        private void btnAddHighlight_Click(object sender, RoutedEventArgs e)
        {
            AddHighlightButtonClickHandler eventHandler = AddHighlightButtonClickEvent;
            eventHandler?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// Forwards the hide button's click to AddHideButtonClick subscribers.
        /// </summary>
        private void btnAddHide_Click(object sender, RoutedEventArgs e)
        {
            AddHideButtonClickHandler eventHandler = AddHideButtonClickEvent;
            eventHandler?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// The button named btnAnnEllipse raises AddEllipseButtonClick.
        /// </summary>
        private void btnAnnEllipse_Click(object sender, RoutedEventArgs e)
        {
            AddEllipseButtonClickHandler eventHandler = AddEllipseButtonClickEvent;
            eventHandler?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// Forwards the embedded-image button's click to AddEmbeddedImageButtonClick subscribers.
        /// </summary>
        private void btnAddEmbeddedImage_Click(object sender, RoutedEventArgs e)
        {
            AddEmbeddedImageButtonClickHandler eventHandler = AddEmbeddedImageButtonClickEvent;
            eventHandler?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// The button named btnAnnSave raises SaveAnnotationsButtonClick. Like the other handlers,
        /// it only notifies subscribers, and any saving is left to them.
        /// </summary>
        private void btnAnnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveAnnotationsButtonClickHandler eventHandler = SaveAnnotationsButtonClickEvent;
            eventHandler?.Invoke(RuntimeHelpers.GetObjectValue(sender), e);
        }
    }
}
