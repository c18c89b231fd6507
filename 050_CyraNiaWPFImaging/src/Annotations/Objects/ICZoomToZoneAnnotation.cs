/*
 * Draws a zone annotation on a WPF canvas through an AnnotationContainer and turns that
 * container's pointer callbacks into the annotation's own events. Render builds a fresh container
 * whenever the annotation is visible and wires its click, point, enter and leave callbacks.
 * UpdateContainer later pushes size, position and tooltip changes into that same container. A
 * click on an unselected zone raises ZoomChanged, a point callback moves and resizes the
 * annotation and raises PointChanged, and enter or leave raises AnimationRequested or
 * StopAnimationsRequested. The custom event accessors keep subscribers in private fields so the
 * callbacks can raise them directly.
 */
namespace CyraNia.WPF.Imaging.Annotations.Objects
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Controls;

	public class ICZoomToZoneAnnotation : ICZoneAnnotation
	{
		/// <summary>
		/// Stays null until the first Render on a visible annotation, and is replaced by a new
		/// container on every later visible Render.
		/// </summary>
		private AnnotationContainer _container = null;
		/// <summary>
		/// Backing delegates for the four events below; a field is null while the event has no
		/// subscribers.
		/// </summary>
		private ICAnnotationObject.ZoomChangedEventHandler EhZoomChanged = null;
		private ICAnnotationObject.PointChangedEventHandler EhPointChanged = null;
		private ICAnnotationObject.AnimationRequestedEventHandler EhAnimationRequested = null;
		private ICAnnotationObject.StopAnimationsRequestedEventHandler EhStopAnimationsRequested = null;

		internal override event ICAnnotationObject.ZoomChangedEventHandler ZoomChanged
		{
			// Lock-free add: it combines the new handler with the value last read and stores the
			// result only if the field still holds that value. Otherwise it retries with the value
			// another thread wrote, so two concurrent adds cannot drop a subscriber.
			add
			{
				ICAnnotationObject.ZoomChangedEventHandler handler = EhZoomChanged;
				ICAnnotationObject.ZoomChangedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.ZoomChangedEventHandler handler3 = (ICAnnotationObject.ZoomChangedEventHandler)Delegate.Combine(handler2, value);
					handler = (ICAnnotationObject.ZoomChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhZoomChanged, handler3, handler2);

				} while ((object)handler != (object)handler2);
			}
			// Same compare-exchange loop using Delegate.Remove; removing a handler that was never
			// added leaves the list unchanged, and removing the last one sets the field back to
			// null.
			remove
			{
				ICAnnotationObject.ZoomChangedEventHandler handler = EhZoomChanged;
				ICAnnotationObject.ZoomChangedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.ZoomChangedEventHandler handler3 = (ICAnnotationObject.ZoomChangedEventHandler)Delegate.Remove(handler2, value);
					handler = (ICAnnotationObject.ZoomChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhZoomChanged, handler3, handler2);
				} while ((object)handler != (object)handler2);
			}
		}

		/// <summary>
		/// Same lock-free add/remove pattern as ZoomChanged, over EhPointChanged.
		/// </summary>
		internal override event ICAnnotationObject.PointChangedEventHandler PointChanged
		{
			add
			{
				ICAnnotationObject.PointChangedEventHandler handler = EhPointChanged;
				ICAnnotationObject.PointChangedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.PointChangedEventHandler handler3 = (ICAnnotationObject.PointChangedEventHandler)Delegate.Combine(handler2, value);
					handler = (ICAnnotationObject.PointChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhPointChanged, handler3, handler2);

				} while ((object)handler != (object)handler2);
			}
			remove
			{
				ICAnnotationObject.PointChangedEventHandler handler = EhPointChanged;
				ICAnnotationObject.PointChangedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.PointChangedEventHandler handler3 = (ICAnnotationObject.PointChangedEventHandler)Delegate.Remove(handler2, value);
					handler = (ICAnnotationObject.PointChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhPointChanged, handler3, handler2);
				} while ((object)handler != (object)handler2);
			}
		}

		/// <summary>
		/// Same lock-free add/remove pattern, over EhAnimationRequested.
		/// </summary>
		internal override event ICAnnotationObject.AnimationRequestedEventHandler AnimationRequested
		{
			add
			{
				ICAnnotationObject.AnimationRequestedEventHandler handler = EhAnimationRequested;
				ICAnnotationObject.AnimationRequestedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.AnimationRequestedEventHandler handler3 = (ICAnnotationObject.AnimationRequestedEventHandler)Delegate.Combine(handler2, value);
					handler = (ICAnnotationObject.AnimationRequestedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhAnimationRequested, handler3, handler2);

				} while ((object)handler != (object)handler2);
			}
			remove
			{
				ICAnnotationObject.AnimationRequestedEventHandler handler = EhAnimationRequested;
				ICAnnotationObject.AnimationRequestedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.AnimationRequestedEventHandler handler3 = (ICAnnotationObject.AnimationRequestedEventHandler)Delegate.Remove(handler2, value);
					handler = (ICAnnotationObject.AnimationRequestedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhAnimationRequested, handler3, handler2);
				} while ((object)handler != (object)handler2);
			}
		}

		/// <summary>
		/// Same lock-free add/remove pattern, over EhStopAnimationsRequested.
		/// </summary>
		internal override event ICAnnotationObject.StopAnimationsRequestedEventHandler StopAnimationsRequested
		{
			add
			{
				ICAnnotationObject.StopAnimationsRequestedEventHandler handler = EhStopAnimationsRequested;
				ICAnnotationObject.StopAnimationsRequestedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.StopAnimationsRequestedEventHandler handler3 = (ICAnnotationObject.StopAnimationsRequestedEventHandler)Delegate.Combine(handler2, value);
					handler = (ICAnnotationObject.StopAnimationsRequestedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhStopAnimationsRequested, handler3, handler2);

				} while ((object)handler != (object)handler2);
			}
			remove
			{
				ICAnnotationObject.StopAnimationsRequestedEventHandler handler = EhStopAnimationsRequested;
				ICAnnotationObject.StopAnimationsRequestedEventHandler handler2;
				do
				{
					handler2 = handler;
					ICAnnotationObject.StopAnimationsRequestedEventHandler handler3 = (ICAnnotationObject.StopAnimationsRequestedEventHandler)Delegate.Remove(handler2, value);
					handler = (ICAnnotationObject.StopAnimationsRequestedEventHandler)System.Threading.Interlocked.CompareExchange(ref EhStopAnimationsRequested, handler3, handler2);
				} while ((object)handler != (object)handler2);
			}
		}

		/// <summary>
		/// A hidden annotation returns here without touching any container it already rendered.
		/// </summary>
		internal override void Render(Canvas container, double zoom)
		{
			if (!IsVisible)
				return;

			// Unhooks the previous container's callbacks and clears its inner canvas, so the old
			// instance stops raising this annotation's events.
			if (_container != null)
			{
				// Two overloads of _container_Click exist; the delegate type picks the one with a
				// matching signature.
				_container.RemoveEvents(new AnnotationContainer.ClickEventHandler(_container_Click));
				_container.RemoveEvents(new AnnotationContainer.PointEventHandler(_container_Click));
				_container.RemoveEvents(new AnnotationContainer.MouseEnterEventHandler(_container_MouseEnter));
				_container.RemoveEvents(new AnnotationContainer.MouseLeaveEventHandler(_container_MouseLeave));
				_container.mm_Container.Children.Clear();
				_container = null;
			}

			_container = new AnnotationContainer();
			_container.AddEvents(new AnnotationContainer.ClickEventHandler(_container_Click));
			_container.AddEvents(new AnnotationContainer.PointEventHandler(_container_Click));
			_container.AddEvents(new AnnotationContainer.MouseEnterEventHandler(_container_MouseEnter));
			_container.AddEvents(new AnnotationContainer.MouseLeaveEventHandler(_container_MouseLeave));
			Initialize(_container);

			// The settings below are applied after Initialize has run on the new container.
			_container.SetProtectedThumb(IsProtected);
			_container.SetToolTip(ToolTip);
			// The container is enabled for interaction only while the annotation is selected.
			_container.IsContainerEnabled = IsSelected;
			_container.SetZoom(zoom);
			_container.SetSize(new ICSize(Width, Height));
			_container.SetPoint(UpperLeftCorner);
			_container.SetLineWidth(LineWidth);
			_container.SetLineStroke(new SolidColorBrush(LineColor));

			Color fillColor = FillColor;
			// Protected zones are drawn without their outline.
			_container.SetLineVisibility(!IsProtected);

			// With Fill on, the RGB of FillColor is kept and only alpha changes: an opaque red
			// FillColor with FillTransparency 64 becomes red at alpha 64 of 255. With Fill off,
			// the zone gets no visible fill.
			if (Fill)
				fillColor.A = FillTransparency;
			else
				fillColor = Colors.Transparent;

			_container.SetShape(Shape);
			_container.SetFillStroke(new SolidColorBrush(fillColor));
			// Tagging the root lets code that finds this visual on the canvas get back to the
			// annotation object.
			_container.Root.Tag = this;
			container.Children.Add(_container.Root);
			SetVisibility(true);
		}

		/// <summary>
		/// Does nothing before the first visible Render, because no container exists yet.
		/// </summary>
		internal override void UpdateContainer()
		{
			if (_container != null)
			{
				_container.SetSize(new ICSize(Width, Height));
				_container.SetPoint(UpperLeftCorner);
				_container.SetToolTip(ToolTip);
				_container.UpdateSelection();
			}
		}

		/// <summary>
		/// Left empty: no resources are released here.
		/// </summary>
		internal override void ReleaseResources()
		{
		}

		/// <summary>
		/// Left empty: the rendered root is not taken off the canvas here.
		/// </summary>
		internal override void RemoveFrom(Canvas container)
		{
		}

		/// <summary>
		/// Clicking a zone that is already selected is ignored. Otherwise it calls
		/// OnThumbMouseMoved(true) first and then raises ZoomChanged, but only when a subscriber
		/// exists.
		/// </summary>
		private void _container_Click(AnnotationContainer source)
		{
			if (IsSelected)
				return;

			OnThumbMouseMoved(true);
			if (EhZoomChanged != null)
				EhZoomChanged(this);
		}

		/// <summary>
		/// Pointer entering the zone asks subscribers to start an animation.
		/// </summary>
		private void _container_MouseEnter(AnnotationContainer source)
		{
			if (EhAnimationRequested != null)
				EhAnimationRequested(this);
		}

		/// <summary>
		/// Applies the reported position and size to the annotation before raising PointChanged, so
		/// subscribers read the already updated annotation along with the same point and size.
		/// </summary>
		private void _container_Click(AnnotationContainer source, ICSize size, System.Windows.Point p)
		{
			MoveTo(p);
			Size = size;
			if (EhPointChanged != null)
				EhPointChanged(this, p, size);
		}

		/// <summary>
		/// Pointer leaving the zone asks subscribers to stop their animations.
		/// </summary>
		private void _container_MouseLeave(AnnotationContainer source)
		{
			if (EhStopAnimationsRequested != null)
				EhStopAnimationsRequested(this);
		}

	}
}
