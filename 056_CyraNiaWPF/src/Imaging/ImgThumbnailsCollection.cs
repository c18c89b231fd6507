using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using System.ComponentModel;
using System.Windows.Media.Effects;
using System.Windows.Threading;

using Microsoft.Win32;
using CyraNia.WPF.Utilities;
using Helper = CyraNia.WPF.Utilities.Reflection.Helper;
using CyraNia.WPF.ImgThumbnails;

namespace CyraNia.WPF.Imaging
{
    /// <summary>  
    /// This class represents the managed image thumbnails collection container wrapper. 
    /// </summary>
    public class ImgThumbnailsCollection : Control, IDisposable
    {
        #region Class Primitives
        /// <summary>   
        /// The Grid control template element.
        /// </summary>
        /// <remarks>It will handle all the images thumbnails collection</remarks>
        Grid ThumbnailsCollectionGrid;
        /// <summary>   
        /// The Border control template element.
        /// </summary>
        /// <remarks>The Grid container element.</remarks>
        Border ThumbnailsCollectionBorder;
        /// <summary>   
        /// The ScrollViewer control template element.
        /// </summary>
        /// <remarks>It will handle all the thumbnails scrolling.</remarks>
        ScrollViewer ThumbnailsCollectionViewer;
        /// <summary>   
        /// The StackPanel used to host all the ImageThumbnails to be displayed.
        /// </summary>
        StackPanel ThumbnailsCollectionStackPanel;
        /// <summary>
        /// The object that will define the thread synchronization lock.
        /// </summary>
		private static readonly object ThreadLock = new object();
        /// <summary>   
        /// The ImgEdit infrastructure instance to use reflection model for communication.
        /// </summary>
        UserControl ParentImgEdit;
        /// <summary>   
        /// The current selected image container.
        /// </summary>
        ImgThumbnailsContainer ImgEditRelatedContainer;
        /// <summary>   
        /// If set to true will auto save the image when click on move thumbnail.
        /// </summary>
        bool autoSaveImage;
        /// <summary>
        /// Delays the containers refresh after scrolling or resizing.
        /// </summary>
        readonly DispatcherTimer RefreshContainersTimer;
        /// <summary>   
        /// Internal flag to tell the processing of a refresh action.
        /// Value 1 => Refresh settings on the container SizeChanged Event. 
        /// Value 2 => Refresh settings on the container ScrollChanged Event.
        /// </summary>
        uint refreshType;
        /// <summary>
        /// Actual collection heigth of the image thumbnails.
        /// </summary>
        int collectionHeigth;
        //////
        // Variables needed for drag and drop.
        //////
        /// <summary>   
        /// Flag used to determinate is there is one image drag operation in progress.
        /// </summary>
        bool imageDragOperationStarted;
        /// <summary>   
        /// Thumbnail control instance used while doing drag & drop operation.
        /// </summary>
        Thumbnail dragThumbnailControl;
        /// <summary>   
        /// The clicked thumbnail object instance.
        /// </summary>
        ThumbnailObject clickedThumbnailObject;
        /// <summary>   
        /// The clicked thumbnails container instance.
        /// </summary>
        ImgThumbnailsContainer clickedThumbnailsContainer;
        /// <summary>   
        /// A main canvas control where drag and drop will be drawn.
        /// </summary>
        Canvas DragDropCanvas;
        /// <summary>   
        /// Flag to turn off registration check.
        /// </summary>
        internal static bool bypassRegistration;
        /// <summary>   
        /// The license instance used for developer key.
        /// </summary>
        System.ComponentModel.License License;
        /// <summary>   
        /// The key that identifies this instance.
        /// </summary>
        string identifierKey;
        /// <summary>   
        /// Tells whether the watermark was already displayed.
        /// </summary>
        bool isInitialized;
        /// <summary>   
        /// The event delegate used to handle thumbnail selection.
        /// </summary>
        ThumbnailsControlSelectedHandler ThumbnailsControlSelectedEvent;
        /// <summary>   
        /// The event delegate used to handle error notification.
        /// </summary>
        ErrorOccurredEventHandler ErrorOccurredEvent;
        /// <summary>   
        /// The event delegate used to handle processing status notification.
        /// </summary>
        ProcessingStatusEventHandler ProcessingStatusEvent;
        /// <summary>  
        /// Holds the component last error message.  
        /// </summary>
        string lastErrorMessage;
        #endregion

        #region DependencyProperties
        /// <summary>
        /// This field holds the DependencyProperty information.
        /// </summary>
        public static readonly DependencyProperty RegistrationProperty =
            DependencyProperty.Register("Registration", typeof(string), typeof(ImgThumbnailsCollection),
            new PropertyMetadata("Developer key. Use Documents and Images developer key to remove watermark !"));
        #endregion

        #region Construtor & Functions
        /// <summary>   
        /// Static class constructor.
        /// </summary>
        static ImgThumbnailsCollection()
        {
            // Make sure we override the metadata for the control style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImgThumbnailsCollection), new FrameworkPropertyMetadata(typeof(ImgThumbnailsCollection)));
        }

        /// <summary>   
        /// class constructor.
        /// </summary>
        public ImgThumbnailsCollection()
        {
            this.imageThumbnailsContainers = new List<ImgThumbnailsContainer>();
            thumbnailsCollectionSelectionThickness = 2;
            thumbnailsCollectionSelectionBorderColor = Colors.Black;
            thumbnailsCollectionCaptionForecolor = Colors.Black;
            thumbnailSelectionThickness = new Thickness(2);
            thumbnailSelectionBorderColor = Colors.Black;
            thumbnailHighlightColor = Colors.White;
            thumbnailBorderColor = Colors.Black;
            thumbnailBackground = Colors.LightGray;
            captionFontColor = Colors.Black;
            autoSaveImage = true;
            // The drag start delay is handed to every new container's thumbnails.
            dragStartDelay = 1000;
            collectionHeigth = 200;
            displayNudsOnContainers = true;
            defaultThumbnailCaption = string.Empty;
            // The default caption expects three format arguments: document number, file name and
            // page count.
            defaultCollectionCaptionText = "Document nº: {0} Filename: {1} Pages Count: {2}";
            collectionCaptionText = defaultCollectionCaptionText;
            thumbnailSize = new Size(100, 150);

            // Settings.
            this.DefaultStyleKey = typeof(ImgThumbnailsCollection);
            // LicenseManager.Validate throws LicenseException when no valid license is found, so
            // construction fails before any setup.
            License = LicenseManager.Validate(typeof(ImgThumbnailsCollection), this);

            // Developer key.
            // Developer key not found or not for this product.
            if ((CyraNia.Environment.LicenseInstance.LicensePresent == false) || (CyraNia.Environment.LicenseInstance.Products.Contains("ImgThumbnails") == false))
            {
                this.Registration = CyraNia.Environment.LicenseInstance.CPUKeyCode;
                DisplayWatermark();
            }

            if (bypassRegistration)
                return;

            // Create a unique instance identifier.
            this.identifierKey = Guid.NewGuid().ToString();

            // Passing true for handledEventsToo makes these handlers run even when child
            // thumbnails mark the mouse and key events as handled.
            this.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(CollectionControl_MouseLeftButtonDown), true);
            this.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(CollectionControl_MouseLeftButtonUp), true);
            this.AddHandler(MouseMoveEvent, new MouseEventHandler(CollectionControl_MouseMove), true);
            this.AddHandler(KeyDownEvent, new KeyEventHandler(CollectionControl_KeyDown), true);
            this.RefreshContainersTimer = new DispatcherTimer();
            // This TimeSpan constructor takes ticks, so 500 ticks is 0.05 ms. The timer fires on
            // the next dispatcher pass once scrolling or resizing pauses, not half a second later.
            this.RefreshContainersTimer.Interval = new TimeSpan(500);
            this.RefreshContainersTimer.Tick += new EventHandler(RefreshContainersTimer_Tick);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take yourself off the Finalization queue to prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing">Check the dispose sure type.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Invoke the close.
            Close();

            // Detach event handlers.
            this.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(CollectionControl_MouseLeftButtonDown));
            this.RemoveHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(CollectionControl_MouseLeftButtonUp));
            this.RemoveHandler(MouseMoveEvent, new MouseEventHandler(CollectionControl_MouseMove));
            this.RemoveHandler(KeyDownEvent, new KeyEventHandler(CollectionControl_KeyDown));
            // The timer is stopped and its Tick handler removed so a pending tick cannot refresh a
            // disposed control.
            if (this.RefreshContainersTimer != null) { this.RefreshContainersTimer.Stop(); this.RefreshContainersTimer.Tick -= new EventHandler(RefreshContainersTimer_Tick); }
        }

        /// <summary>   
        /// Called after the visual related with this instance is loaded.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Base.
            base.OnApplyTemplate();

            // Visual templates.
            ThumbnailsCollectionGrid = this.GetTemplateChild("ThumbnailsCollectionGrid") as Grid;
            if (ThumbnailsCollectionGrid == null)
                throw new Exception("Image thumbnails collection infrastructure not loaded. Control Grid element not found !");
            ThumbnailsCollectionBorder = this.GetTemplateChild("ThumbnailsCollectionBorder") as Border;
            if (ThumbnailsCollectionBorder == null)
                throw new Exception("Image thumbnails collection infrastructure not loaded. Control Border element not found !");
            ThumbnailsCollectionViewer = this.GetTemplateChild("ThumbnailsCollectionViewer") as ScrollViewer;
            if (ThumbnailsCollectionViewer == null)
                throw new Exception("Image thumbnails collection infrastructure not loaded. Control ScrollViewer element not found !");

            ThumbnailsCollectionStackPanel = this.GetTemplateChild("ThumbnailsCollectionStackPanel") as StackPanel;
            if (ThumbnailsCollectionStackPanel == null)
                throw new Exception("Image thumbnails collection infrastructure not loaded. Control StackPanel element not found !"); 

            // Canvas for display drag & drop operations.
            if (ThumbnailsCollectionGrid != null)
            {
                DragDropCanvas = new Canvas();
                DragDropCanvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                DragDropCanvas.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                // A fully transparent background (alpha 00) lets the canvas receive hit testing
                // without hiding the rows.
                DragDropCanvas.Background = CyraNia.WPF.Utilities.Helper.GetSolidColorFromHex("#00FFFFFF");
                // The canvas has zero size. Its children still draw outside its bounds because a
                // Canvas does not clip by default.
                DragDropCanvas.Width = 0;
                DragDropCanvas.Height = 0;
                ThumbnailsCollectionGrid.Children.Add(DragDropCanvas);
            }

            if (ThumbnailsCollectionViewer != null)
            {
                ThumbnailsCollectionViewer.ScrollChanged += new ScrollChangedEventHandler((s, e) => ThumbnailsCollectionBorder_ScrollChanged2(s, e));
                ThumbnailsCollectionViewer.SizeChanged += new SizeChangedEventHandler((s, e) => ThumbnailsCollectionBorder_SizeChanged(s, e));
            }
        }

        /// <summary>   
        /// Called when the thumbnails collection move collection control mouse up.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection move event arguments. </param>
        void CollectionControl_MouseLeftButtonUp(object e, MouseButtonEventArgs _e)
        {
            // Start drag process.
            if (imageDragOperationStarted)
            {
                // The drag visual is always discarded on release, whether or not the drop lands on
                // a row.
                DragDropCanvas.Children.Clear();
                if (dragThumbnailControl != null) dragThumbnailControl.Dispose();
                Point mPosition = _e.GetPosition(this), position = new Point();
                position.X = mPosition.X + ThumbnailsCollectionStackPanel.HorizontalOffset;
                position.Y = mPosition.Y + ThumbnailsCollectionStackPanel.VerticalOffset;
                ImgThumbnailsContainer _selectedImageContainer = this.GetImgThumbnailsContainerPosition(position, clickedThumbnailsContainer, true);
                if (_selectedImageContainer != null)
                {
                    int _selectedImageIndex = _selectedImageContainer.GetThumbnailsContainerItemIndex(new Point(mPosition.X, mPosition.Y));
                    // A negative index means the drop point is not over a page slot, so no move is
                    // made.
                    if (_selectedImageIndex >= 0)
                    {
                        this.MoveContainerThumbnails(_selectedImageContainer, _selectedImageIndex);
                    }
                }
            }
            // Drag state is reset on every left button release, including clicks that never
            // started a drag.
            clickedThumbnailsContainer = null;
            clickedThumbnailObject = null;
            imageDragOperationStarted = false;
        }

        /// <summary>   
        /// Called when the thumbnails collection move collection control mouse moved.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection move event arguments. </param>
        void CollectionControl_MouseMove(object e, MouseEventArgs _e)
        {
            // Do main drag drop process.
            if (imageDragOperationStarted)
            {
                if ((clickedThumbnailObject != null) && (dragThumbnailControl != null))
                {
                    Point mPosition = _e.GetPosition(this), position = new Point();
                    position.X = mPosition.X + ThumbnailsCollectionStackPanel.HorizontalOffset;
                    position.Y = mPosition.Y + ThumbnailsCollectionStackPanel.VerticalOffset;

                    // Half sizes are truncated to int. A width of 101 shifts the image by 50.
                    Canvas.SetLeft(dragThumbnailControl, mPosition.X - ((int)(dragThumbnailControl.ActualWidth / 2)));
                    Canvas.SetTop(dragThumbnailControl, mPosition.Y - ((int)(dragThumbnailControl.ActualHeight / 2)));

                    // Give some feedback on a container change.                    
                    ImgThumbnailsContainer _selectedImageContainer = this.GetImgThumbnailsContainerPosition(position, clickedThumbnailsContainer, true);
                    if (_selectedImageContainer != null)
                    {
                        int _selectedImageIndex = _selectedImageContainer.GetThumbnailsContainerItemIndex(new Point(mPosition.X, mPosition.Y));
                    }
                }
            }

        }

        /// <summary>   
        /// Called when the thumbnails collection move collection control mouse down.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection move event arguments. </param>
        void CollectionControl_MouseLeftButtonDown(object e, MouseButtonEventArgs _e)
        {
            Point _clicedPosition = _e.GetPosition(this);
            clickedPosition = new Point();
            clickedPosition.X = _clicedPosition.X;
            Point _clicedPosition2 = _e.GetPosition(this);
            clickedPosition.Y = _clicedPosition2.Y;

            // Store clicked position.
            this.mouseDownPosition = _e.GetPosition(this);

            // With AllowSameContainer false, a click on the container that is already related is
            // not matched, so it keeps its current selection.
            ImgThumbnailsContainer tempImageContainer = this.GetImgThumbnailsContainerPosition(clickedPosition, ImgEditRelatedContainer, false);
            if (tempImageContainer != null)
            {
                this.ClearSelected();
                tempImageContainer.IsSelected = true;
                if (ThumbnailsControlSelectedEvent != null)
                    ThumbnailsControlSelectedEvent(this, tempImageContainer.GetImageThumbnails());
                // The clicked container becomes the source for later drag moves and for viewer
                // page sync.
                this.ImgEditRelatedContainer = tempImageContainer;
                if (ParentImgEdit != null)
                {
                    object imageManager = Helper.GetPropertyValue(ParentImgEdit, "ImageManager");
                    if (imageManager != null)
                    {
                        // -1 means no page is selected. In that case the first page is chosen
                        // before IndexPage is pushed to the viewer's image manager.
                        if (tempImageContainer.GetImageThumbnails().SelectedThumbnail == -1)
                            tempImageContainer.GetImageThumbnails().SelectedThumbnail = 0;
                        Helper.SetPropertyValue(tempImageContainer.GetImageThumbnails().ImageManager, "IndexPage",
                            tempImageContainer.GetImageThumbnails().SelectedThumbnail);
                        // The image manager is switched only after IndexPage is set, so the
                        // preview opens on the selected page.
                        Helper.SetPropertyValue(ParentImgEdit, "ImageManager", tempImageContainer.GetImageThumbnails().ImageManager);
                        Helper.InvokeMember(ParentImgEdit, "DisplayImagePreview", true);
                    }
                }
            }
        }

        /// <summary>   
        /// Called when the thumbnails collection move collection control key down.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection move event arguments. </param>
        void CollectionControl_KeyDown(object e, KeyEventArgs _e)
        {
        }

        /// <summary>   
        /// Called when the thumbnails collection viewer scrolling changes.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection viewer scrolling event arguments. </param>
        void ThumbnailsCollectionBorder_ScrollChanged2(object e, ScrollChangedEventArgs _e)
        {
            // Prepare refresh.
            refreshType = 2;
            if (RefreshContainersTimer != null)
            {
                RefreshContainersTimer.Stop();
                // Stopping before starting restarts the interval, so a stream of scroll events
                // produces one refresh after they pause.
                RefreshContainersTimer.Start();
            }
        }

        /// <summary>   
        /// Called when the thumbnails collection viewer mouse scrolling.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection viewer scrolling mouse event arguments. </param>
        void ThumbnailsCollection2Border_MouseScrolling(object e, MouseEventArgs _e)
        {
            // Prepare refresh.
            refreshType = 2;
            if (RefreshContainersTimer != null)
            {
                RefreshContainersTimer.Stop();
                RefreshContainersTimer.Start();
            }
        }

        /// <summary>   
        /// Called when the thumbnails collection viewer size has changed.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection viewer size changed event arguments. </param>
        void ThumbnailsCollectionBorder_SizeChanged(object e, SizeChangedEventArgs _e)
        {
            // Prepare refresh.
            refreshType = 1;
            if (RefreshContainersTimer != null)
            {
                RefreshContainersTimer.Stop();
                RefreshContainersTimer.Start();
            }
        }

        /// <summary>   
        /// Called when the thumbnails collection refresh container timer elapsed.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection refresh container elapsed event arguments. </param>
        void RefreshContainersTimer_Tick(object e, EventArgs _e)
        {
            // Disable.
            RefreshContainersTimer.Stop();

            // Both refresh kinds run the same visibility update. refreshType only records which
            // event triggered the refresh.
            switch (refreshType)
            {
                // An empty or missing list skips the refresh entirely.
                case 1: if ((this.imageThumbnailsContainers != null) && (this.imageThumbnailsContainers.Count > 0)) UpdateCollectionSettings(); break;
                case 2: if ((this.imageThumbnailsContainers != null) && (this.imageThumbnailsContainers.Count > 0)) UpdateCollectionSettings(); break;
            }

            // Clear.
            refreshType = 0;
        }

        /// <summary>   
        /// Called when the thumbnails collection requests delayed drag operations.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnails collection drag delayed start event arguments. </param>
        void Thumbnails_ThumbnailDragStarted(object sender, ThumbnailObject e)
        {
            imageDragOperationStarted = true;
            clickedThumbnailsContainer = GetSelectedImgThumbnailsContainer();
            clickedThumbnailObject = e;
            // This shifts the stored click point by half the thumbnail size so the drag image is
            // centred under the cursor. A 100x150 thumbnail moves it by 50, 75.
            clickedPosition = new Point(clickedPosition.X - Convert.ToInt32(e.CurrentThumbnail().Width / 2),
                                        clickedPosition.Y - Convert.ToInt32(e.CurrentThumbnail().Height / 2));

            // Display the dragged thumbnail.             
            DisplayDragThumbnailControl(e);
        }

        /// <summary>   
        /// Called when the thumbnails images are changed on destination or source container.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The sender thumbnail change event arguments. </param>
        void Thumbnails_ThumbnailChanged(object sender, ThumbnailObject e)
        {
            // Update ImgEdit infrastructure.
            if ((e != null) && (this.ParentImgEdit != null))
            {
                if (ParentImgEdit != null)
                    Helper.SetPropertyValue(ParentImgEdit, "PageIndex", e.ThumbnailIndex);
            }
        }

        /// <summary>   
        /// Called when the CyraNia.WPF.Imaging  manager receives a image source changed.
        /// </summary>
        /// <param name="e">The sender event arguments. </param>
        void ImgEditComponent_ImageChanged(object e)
        {
            try
            {
                if (this.ImgEditRelatedContainer != null)
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                        {
                            // The try around this only covers queuing the delegate. A failed cast
                            // or property read inside the lambda is raised later on the UI thread,
                            // outside this catch.
                            int _indexPage = (int)Helper.GetPropertyValue(e, "IndexPage");
                            this.ImgEditRelatedContainer.GetImageThumbnails().SelectedThumbnail = _indexPage;
                        });
            }
            catch (Exception _e)
            {
                if (ErrorOccurredEvent != null)
                {
                    ErrorOccurredEvent(this, "ImgThumbnailsCollection", "ImgEditComponent_ImageChanged", _e.Message);
                    LastErrorMessage(_e.Message);
                }
            }
        }

        /// <summary>   
        /// Called when the CyraNia.WPF.Imaging  manager receives a page displayed event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The event arguments. </param>
        void ImgEditComponent_PageDisplayed(object e, int _e)
        {
            // Updatepage index.
            if (this.ImgEditRelatedContainer != null)
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                {
                    this.ImgEditRelatedContainer.GetImageThumbnails().SelectedThumbnail = _e;
                });
        }

        /// <summary>   
        /// Called when the CyraNia.WPF.Imaging  manager receives image loaded.
        /// </summary>
        /// <param name="e">The sender event arguments. </param>       
        void ImgEditComponent_ImageLoaded(object e)
        {
            try
            {
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                {
                    int _indexPage = (int)Helper.GetPropertyValue(e, "IndexPage");
                });
            }
            catch (Exception _e)
            {
                if (ErrorOccurredEvent != null)
                {
                    ErrorOccurredEvent(this, "ImgThumbnailsCollection", "ImgEditComponent_ImageLoaded", _e.Message);
                    LastErrorMessage(_e.Message);
                }
            }
        }

        /// <summary>
        /// Called when the CyraNia.WPF.Imaging  manager receives image closed.
        /// </summary>
        /// <param name="e">The sender event arguments. </param>
        void ImgEditComponent_ImageClosed(object e)
        {
            ControlExtensions.UIThreadBeginInvoke(this, () =>
            {
                DisplayComponents();
            });
        }

        /// <summary>
        /// Occurs every time any container selected event occurs.
        /// </summary>    
        [Category("ImgThumbnailsCollection"), Description("Occurs every time the thumbnails control is selected.")]
        public event ThumbnailsControlSelectedHandler ThumbnailsControlSelected
        {
            add
            {
                ThumbnailsControlSelectedHandler handler = (this.ThumbnailsControlSelectedEvent);
                ThumbnailsControlSelectedHandler handler2;
                do
                {
                    handler2 = handler;
                    ThumbnailsControlSelectedHandler handler3 = (ThumbnailsControlSelectedHandler)Delegate.Combine(handler2, value);
                    // This is a lock-free subscribe. If another thread replaced the delegate
                    // between the read and the swap, CompareExchange returns the newer value and
                    // the loop retries with it.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ThumbnailsControlSelectedEvent, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                ThumbnailsControlSelectedHandler handler = (this.ThumbnailsControlSelectedEvent);
                ThumbnailsControlSelectedHandler handler2;
                do
                {
                    handler2 = handler;
                    ThumbnailsControlSelectedHandler handler3 = (ThumbnailsControlSelectedHandler)Delegate.Remove(handler2, value);
                    // Unsubscribing uses the same compare-and-swap retry, so a concurrent add is
                    // never lost.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ThumbnailsControlSelectedEvent, handler3, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// Occurs every time some thumbnails control processing event occurs.
        /// </summary>    
        [Category("ImgThumbnailsCollection"), Description("Occurs on every processing start, progress and complete operation.")]
        public event ProcessingStatusEventHandler ProcessingStatus
        {
            add
            {
                ProcessingStatusEventHandler handler = (this.ProcessingStatusEvent);
                ProcessingStatusEventHandler handler2;
                do
                {
                    handler2 = handler;
                    ProcessingStatusEventHandler handler3 = (ProcessingStatusEventHandler)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ProcessingStatusEvent, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                ProcessingStatusEventHandler handler = (this.ProcessingStatusEvent);
                ProcessingStatusEventHandler handler2;
                do
                {
                    handler2 = handler;
                    ProcessingStatusEventHandler handler3 = (ProcessingStatusEventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ProcessingStatusEvent, handler3, handler2);
                }
                while (handler != handler2);
            }
        }
   
        /// <summary>
        /// Occurs on every error managed.
        /// </summary>    
        [Category("ImgThumbnailsCollection"), Description("Occurs every time one error is raised.")]
        public event ErrorOccurredEventHandler ErrorOccurred
        {
            add
            {
                ErrorOccurredEventHandler handler = (this.ErrorOccurredEvent);
                ErrorOccurredEventHandler handler2;
                do
                {
                    handler2 = handler;
                    ErrorOccurredEventHandler handler3 = (ErrorOccurredEventHandler)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ErrorOccurredEvent, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                ErrorOccurredEventHandler handler = (this.ErrorOccurredEvent);
                ErrorOccurredEventHandler handler2;
                do
                {
                    handler2 = handler;
                    ErrorOccurredEventHandler handler3 = (ErrorOccurredEventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ErrorOccurredEvent, handler3, handler2);
                }
                while (handler != handler2);
            }
        }
   
        /// <summary>   
        /// Called when some thumbnails collection error occurrs.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="ControlName">The sender control. </param>
        /// <param name="MethodName">The sender method. </param>
        /// <param name="ErrorMessage">The error message. </param>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);
        /// <summary>   
        /// Called when some thumbnails control processing event occurs.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="e">The event arguments. </param>
        public delegate void ProcessingStatusEventHandler(object sender, ICProcessingStatusEventArgs e);
        /// <summary>   
        /// Called when some thumbnails control is selected event occurs.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached. </param>
        /// <param name="ImageThumbnail">The sender image thumbnail. </param>
        public delegate void ThumbnailsControlSelectedHandler(object sender, ImgThumbnails ImageThumbnail);
        #endregion

        #region Properties
        /// <summary>   
        /// Gets or sets the ImgEdit container component.
        /// </summary>
        [Category("ImgThumbnailsCollection"), Description("Gets or sets the ImgEdit container component.")]
        public UserControl ImgEditComponent
        {
            get { return ParentImgEdit; }
            set
            {
                // Only a control whose runtime type name is exactly CyraNia.WPF.Imaging.ImgEdit is
                // accepted. Any other value is ignored and the current one is kept.
                if (value != null)
                    if ((value.GetType().ToString() != "CyraNia.WPF.Imaging.ImgEdit"))
                        return;
                // Event handlers are stripped from the previous viewer when it is cleared or
                // replaced by a different instance. Setting the same instance again keeps them.
                if (ParentImgEdit != null)
                    if (value == null)
                        Helper.RemoveEventHandlers(this.ParentImgEdit);
                    else if ((value != null) && (ParentImgEdit != null) && (!ParentImgEdit.Equals(value)))
                        Helper.RemoveEventHandlers(this.ParentImgEdit);
                ParentImgEdit = value;
            }
        }

        /// <summary>   
        /// Gets or sets the controls collection height.
        /// </summary>
        [DefaultValue(200), Category("ImgThumbnailsCollection Appearance"), Description("Gets or sets the controls collection height.")]
        public int CollectionHeight
        {
            get { return collectionHeigth; }
            set
            {
                collectionHeigth = value;
            }
        }

        /// <summary>   
        /// Gets or sets the controls collection caption text.
        /// </summary>
        [DefaultValue("Document nº: {0} Filename: {1} Pages Count: {2}"),
        Category("ImgThumbnailsCollection Appearance"), Description("Gets or sets the controls collection caption text.")]
        public string CollectionCaptionText
        {
            get { return collectionCaptionText; }
            set
            {
                collectionCaptionText = value;
                // Null or empty caption text falls back to the default format, which takes the
                // number, file name and page count.
                if (String.IsNullOrEmpty(collectionCaptionText))
                    collectionCaptionText = defaultCollectionCaptionText;
            }
        }

        /// <summary>   
        /// Gets or sets the thumbnails collection selection border color.
        /// </summary>
        [Category("ImgThumbnailsCollection Appearance"), Description("Gets or sets the thumbnails collection selection border color.")]
        public Color CollectionSelectionBorderColor
        {
            get { return thumbnailsCollectionSelectionBorderColor; }
            set { thumbnailsCollectionSelectionBorderColor = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails collection selection thickness.
        /// </summary>
        [Category("ImgThumbnailsCollection Appearance"), Description("Gets or sets the thumbnails collection selection thickness.")]
        public int CollectionSelectionThickness
        {
            get { return thumbnailsCollectionSelectionThickness; }
            set { thumbnailsCollectionSelectionThickness = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails collection caption forecolor.
        /// </summary>
        [Category("ImgThumbnailsCollection Appearance"), Description("Gets or sets the thumbnails collection caption forecolor.")]
        public Color CollectionCaptionForeColor
        {
            get { return thumbnailsCollectionCaptionForecolor; }
            set { thumbnailsCollectionCaptionForecolor = value; }
        }

        /// <summary>   
        /// Gets or sets the draw annotations on image thumbnail value.
        /// </summary>
        [Category("ImgThumbnails"), Description("Gets or sets the draw annotations on image thumbnail value.")]
        public bool DrawAnnotations { get; set; }

        /// <summary>   
        /// Gets or sets the image thumbnails default caption text.
        /// </summary>
        [DefaultValue(""), Category("ImgThumbnails"), Description("Gets or sets the image thumbnails default caption text.")]
        public string DefaultThumbnailCaption
        {
            get { return defaultThumbnailCaption; }
            set { defaultThumbnailCaption = value; }
        }

        /// <summary>   
        /// Gets or sets the display of the caption numbers.
        /// </summary>
        [Category("ImgThumbnails"), Description("Gets or sets the display of the caption numbers."), DefaultValue(true)]
        public bool ShowCaptionNumbers
        {
            get { return displayNudsOnContainers; }
            set { displayNudsOnContainers = value; }
        }

        /// <summary>   
        /// Gets or sets the image thumbnails starting caption number.
        /// </summary>
        [DefaultValue(0), Category("ImgThumbnails"), Description("Gets or sets the image thumbnails starting caption number.")]
        public int CaptionStartNumber
        {
            get { return thumbnailsCaptionStartNumber; }
            set { thumbnailsCaptionStartNumber = value; }
        }

        /// <summary>   
        /// Gets or sets the drag start delay time.
        /// </summary>
        [Category("ImgThumbnails"), Description("Gets or sets the drag start delay time."), DefaultValue(1000)]
        public int DragStartDelay
        {
            get { return dragStartDelay; }
            set { dragStartDelay = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails selection border color.
        /// </summary>
        [Category("ImgThumbnails Appearance"), Description("Gets or sets the thumbnails selection border color.")]
        public Color ThumbnailSelectionBorderColor
        {
            get { return thumbnailSelectionBorderColor; }
            set { thumbnailSelectionBorderColor = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails border color.
        /// </summary>
        [Category("ImgThumbnails Appearance"), Description("Gets or sets the thumbnails border color.")]
        public Color ThumbnailBorderColor
        {
            get { return thumbnailBorderColor; }
            set { thumbnailBorderColor = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails background color.
        /// </summary>
        [Category("ImgThumbnails Appearance"), Description("Gets or sets the thumbnails background color.")]
        public Color ThumbnailBackground
        {
            get { return thumbnailBackground; }
            set { thumbnailBackground = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails selection thickness.
        /// </summary>
        [Category("ImgThumbnails Appearance"), Description("Gets or sets the thumbnails selection thickness.")]
        public Thickness ThumbnailSelectionThickness
        {
            get { return thumbnailSelectionThickness; }
            set { thumbnailSelectionThickness = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails highlight color.
        /// </summary>
        [Category("ImgThumbnails Appearance"), Description("Gets or sets the thumbnails highlight color.")]
        public Color ThumbnailHighlightColor
        {
            get { return thumbnailHighlightColor; }
            set { thumbnailHighlightColor = value; }
        }

        /// <summary>   
        /// Gets or sets the thumbnails caption foreground.
        /// </summary>
        [Category("ImgThumbnails Appearance"), Description("Gets or sets the thumbnails caption foreground.")]
        public Color ThumbnailCaptionForeground
        {
            get { return captionFontColor; }
            set { captionFontColor = value; }
        }

        /// <summary>   
        /// Gets or sets the auto image save.
        /// </summary>
        [DefaultValue(false), Category("ImgThumbnailsCollection"), Description("Gets or sets the auto image save.")]
        public bool AutoSaveImage
        {
            get { return autoSaveImage; }
            set { autoSaveImage = value; }
        }

        /// <summary>   
        /// Gets the last error message.
        /// </summary>
        [DefaultValue(null), Category("ImgThumbnailsCollection Trace"), Description("Gets the last error message."), Browsable(false)]
        public string LastError
        {
            get { return lastErrorMessage; }
        }

        /// <summary>   
        /// Sets the last error message.
        /// </summary>
        /// <param name="Message">The error message. </param>
        void LastErrorMessage(string Message)
        {
            lastErrorMessage = Message;
        }

        /// <summary>   
        /// Gets or sets the trace log output type.
        /// </summary>
        [DefaultValue(ICTraceOutputType.None), Category("ImgThumbnailsCollection Trace"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Description("Gets or sets the trace log output type.")]
        public ICTraceOutputType ErrorTraceOutputType
        {
            get { return lastErrorTraceOutputType; }
            set { lastErrorTraceOutputType = value; }
        }

        /// <summary>   
        /// Gets or sets the error log file path.
        /// </summary>
        [DefaultValue(null), Category("ImgThumbnailsCollection Trace"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Description("Gets the error log file path.")]
        public string ErrorFilePath
        {
            get { return errorFilePath; }
            set { errorFilePath = value; }
        }

        /// <summary>   
        /// Gets the developer machine key code.
        /// </summary>
        [Category("ImgThumbnails"), Description("Gets the developer machine key code.")]
        public String Registration
        {
            get { return (String)GetValue(RegistrationProperty); }
            set { SetValue(RegistrationProperty, value); }
        }
        #endregion

        #region Privates
        /// <summary>   
        /// List of the ImgThumbnailsContainers that the control will hold.
        /// </summary>
        List<ImgThumbnailsContainer> imageThumbnailsContainers;
        /// <summary>   
        /// Actual size for the thumbnail.
        /// </summary>
        Size thumbnailSize;
        /// <summary>   
        /// Actual default caption text for the thumbnails.
        /// </summary>
        string defaultThumbnailCaption;
        /// <summary>   
        /// Default caption text for the collection containers.
        /// </summary>
        string defaultCollectionCaptionText;
        /// <summary>   
        /// Actual caption text for the collection containers.
        /// </summary>
        string collectionCaptionText;
        /// <summary>   
        /// Actual display of the numbers on the caption text.
        /// </summary>
        bool displayNudsOnContainers;
        /// <summary>   
        /// Actual starting caption number value.
        /// </summary>
        int thumbnailsCaptionStartNumber;
        /// <summary>   
        /// Actual drag start delayed.
        /// </summary>
        int dragStartDelay;
        /// <summary>   
        /// Actual selection border color of the collection.
        /// </summary>
        Color thumbnailsCollectionSelectionBorderColor;
        /// <summary>   
        /// Actual selection thickness size of the collection.
        /// </summary>
        int thumbnailsCollectionSelectionThickness;
        /// <summary>   
        /// Actual caption foreground color of the collection.
        /// </summary>
        Color thumbnailsCollectionCaptionForecolor;
        /// <summary>   
        /// Actual selection thckness on thumbnails.
        /// </summary>
        Thickness thumbnailSelectionThickness;
        /// <summary>   
        /// Actual selection border color on thumbnails.
        /// </summary>
        Color thumbnailSelectionBorderColor;
        /// <summary>   
        /// Actual highlight color on thumbnails.
        /// </summary>
        Color thumbnailHighlightColor;
        /// <summary>   
        /// Actual border color on thumbnails.
        /// </summary>
        Color thumbnailBorderColor;
        /// <summary>   
        /// Actual background color on thumbnails.
        /// </summary>
        Color thumbnailBackground;
        /// <summary>   
        /// Actual caption foreground color on thumbnails.
        /// </summary>
        Color captionFontColor;
        /// <summary>  
        /// Holds the trace mode.  
        /// </summary>
        private ICTraceOutputType lastErrorTraceOutputType;
        /// <summary>  
        /// Holds the component error file path.  
        /// </summary>
        string errorFilePath;
        #endregion

        #region Thumbnail reorder
        /// <summary>   
        /// The clicked thumbnail object position in the collection.
        /// </summary>
        Point clickedPosition;
        /// <summary>   
        /// The mouse position stored on the last mouse down.
        /// </summary>
        Point mouseDownPosition;

        /// <summary>   
        /// Displays the unregistered component watermark.
        /// </summary>
        void DisplayWatermark()
        {
            if (!isInitialized)
            {
                try
                {
                    // The flag is set before the panel is built, so a failure is reported once and
                    // never retried.
                    isInitialized = true;
                    StackPanel watermarkPanel = new StackPanel();
                    watermarkPanel.Orientation = Orientation.Vertical;
                    watermarkPanel.Width = 138;
                    watermarkPanel.Height = 148;
                    Image watermarkImage = new Image();
                    watermarkImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    watermarkImage.Source = (ImageSource)CyraNia.WPF.Utilities.Helper.GetResourceImage("CyraNia.WPF.AppResources", "Watermark.png");
                    watermarkImage.Height = 128;
                    watermarkImage.Width = 128;
                    watermarkPanel.Children.Add(watermarkImage);
                    TextBlock watermarkText = new TextBlock();
                    watermarkText.Text = "Unregistered version";
                    watermarkPanel.Children.Add(watermarkText);
                    watermarkPanel.Opacity = 0.5;
                    ThumbnailsCollectionStackPanel.Children.Add(watermarkPanel);
                }
                catch (Exception _e)
                {
                    if (ErrorOccurredEvent != null)
                    {
                        ErrorOccurredEvent(this, "ImgThumbnailsCollection", "DisplayWatermark", _e.Message);
                        LastErrorMessage(_e.Message);
                    }
                }
            }
        }

        /// <summary>   
        /// Deselects all collections's containers.
        /// </summary>
        void ClearSelected()
        {
            foreach (ImgThumbnailsContainer _temp in imageThumbnailsContainers)
            {
                _temp.IsSelected = false;
            }
        }

        /// <summary>   
        /// Gets the image thumbnails container located at the mouse current position.
        /// </summary>
        /// <param name="_position">The mouse current position. </param>
        /// <param name="Container">The current container. </param>
        /// <param name="AllowSameContainer">Allow the same container. </param>
        internal ImgThumbnailsContainer GetImgThumbnailsContainerPosition(Point _position, ImgThumbnailsContainer Container, bool AllowSameContainer)
        {
            for (int i = 0; i < imageThumbnailsContainers.Count; i++)
            {
                // Show thumbnail in a dragged canvas inside containers.                     
                if (AllowSameContainer || (Container == null) || (!(imageThumbnailsContainers[i].Equals(Container))))
                {
                    // Translated offset scroll.
                    int verticalOffset = (int)this.ThumbnailsCollectionViewer.VerticalOffset;
                    int horizontalPosition = 0;
                    var _verticalPosition = imageThumbnailsContainers[i].GetThumbnailsContainerPosition();
                    // Margin.Bottom is a double, so this sum is a double. It is truncated to int
                    // before the multiply.
                    var _collectionHeigth = (collectionHeigth + imageThumbnailsContainers[i].Margin.Bottom);
                    var _scrollMargin = verticalOffset;
                    // A row's top edge in viewport coordinates is its index times the row pitch,
                    // minus the scroll offset. With height 200 and a bottom margin of 2, row 3 at
                    // offset 300 gives 3 * 202 - 300 = 306.
                    var _verticalPositionInScroll = (_verticalPosition * (int)_collectionHeigth) - _scrollMargin;

                    // Container rectangle verticalPositionInScroll.
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(horizontalPosition,
                        _verticalPositionInScroll, (int)this.ActualWidth, (int)this.collectionHeigth);
                    // The pointer is a 1x1 rectangle, so the hit test succeeds only when that
                    // pixel overlaps a row rectangle.
                    System.Drawing.Rectangle drect = new System.Drawing.Rectangle(new System.Drawing.Point((int)_position.X, (int)_position.Y), new System.Drawing.Size(1, 1));

                    // Verify if the thumbnailClick contains the click point.
                    if (drect.IntersectsWith(rect))
                        return imageThumbnailsContainers[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Check image file existance on collection containers.
        /// </summary>
        /// <param name="FileName">The image file name.</param>
        /// <returns>Returns TRUE when found OR FALSE.</returns>
        bool Exists(string FileName)
        {
            if (this.imageThumbnailsContainers == null)
                return false;
            if (this.imageThumbnailsContainers.Count == 0)
                return false;
            // File names are compared with string.Equals, which is ordinal and case sensitive, so
            // paths differing only in case count as different files.
            if (imageThumbnailsContainers.Where(c => c.GetImageThumbnails().ImageManager.FileName.Equals(FileName)).Any() == false)
                return false;

            return true;
        }

        /// <summary>
        /// Get image file existance position on collection containers.
        /// </summary>
        /// <param name="FileName">The image file name.</param>
        /// <returns>Returns image file position OR -1 if faild.</returns>
        int IndexOf(string FileName)
        {
            if (this.imageThumbnailsContainers == null)
                return -1;
            if (this.imageThumbnailsContainers.Count == 0)
                return -1;
            // FindIndex returns the first container with this file name, or -1.
            return imageThumbnailsContainers.FindIndex
                (it => it.GetImageThumbnails().ImageManager.FileName.Equals(FileName));
        }
        #endregion

        #region Public Functions
        /// <summary>   
        /// Adds an image(s) to the end of this image thumbnails collection.
        /// </summary>
        /// <param name="FileName">The image name to add. </param>
        public void AppendImage(string FileName)
        {
            try
            {
                if (this.Exists(FileName))
                {
                    if (ErrorOccurredEvent != null)
                    {
                        LastErrorMessage("File already exists in thumbnails collection.");
                        ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                    }
                    return;
                }

                // The single-file overload checks for a duplicate before appending, the same rule
                // the list overload applies to each name.
                AppendImageInternal(new List<string>() { FileName });
            }
            catch (Exception e)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(e.Message);
                    ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                }
            }
        }

        /// <summary>   
        /// Appends an list of image files to the thumbnails collection.
        /// </summary>
        /// <param name="FileNames">The image files names. </param>
        public void AppendImage(List<string> FileNames)
        {
            try
            {
                if (FileNames == null)
                    return;
                if (FileNames.Count == 0)
                    return;
                try
                {
                    // Threa safe.
                    lock (ThreadLock)
                    {
                        // Inform start of ProcessingStatus OPERATION.
                        ControlExtensions.UIThreadBeginInvoke(this, () =>
                        {
                            // Status and error callbacks are queued with BeginInvoke, so handlers
                            // run later on the UI thread. They may run after the work below has
                            // finished.
                            if (ProcessingStatusEvent != null)
                                ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                {
                                    StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.Start,
                                    ProcessingMaxValue = FileNames.Count
                                });
                        });
                        // All names are checked before anything is added, so a single duplicate
                        // rejects the whole batch.
                        foreach (var itItem in FileNames)
                        {
                            if (this.Exists(itItem))
                            {
                                ControlExtensions.UIThreadBeginInvoke(this, () =>
                                {
                                    if (ErrorOccurredEvent != null)
                                    {
                                        LastErrorMessage("File already exists in thumbnails collection.");
                                        ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                                    }
                                });
                                // On a duplicate, the method leaves after a Start status with no
                                // matching End status.
                                return;
                            }
                        }
                        AppendImageInternal(FileNames);
                    }
                }
                catch (Exception _e)
                {
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                        {
                            LastErrorMessage(_e.Message);
                            if (ErrorOccurredEvent != null)
                                ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                            // Inform end of ProcessingStatus OPERATION.
                            if (ProcessingStatusEvent != null)
                                ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                {
                                    StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.End,
                                    ProcessingValue = 0,
                                    ProcessingMaxValue = FileNames.Count
                                });
                        });
                }
            }
            catch (Exception er)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(er.Message);
                    ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                }
            }
        }

        /// <summary>   
        /// Adds an image(s) to the end of this image thumbnails collection.
        /// </summary>
        /// <param name="ImageSource">The image bytes to add. </param>
        public void AppendImage(byte[] ImageSource)
        {
            try
            {
                // Byte sources are not checked for duplicates, so identical images can be appended
                // more than once.
                this.AppendImageInternal(new List<byte[]>() { ImageSource });
            }
            catch (Exception e)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(e.Message);
                    ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                }
            }
        }

        /// <summary>   
        /// Appends an list of image to the thumbnails collection.
        /// </summary>
        /// <param name="ImageSources">The image bytes to add  thumbnails collection. </param>
        public void AppendImage(List<byte[]> ImageSources)
        {
            try
            {
                try
                {
                    // Threa safe.
                    lock (ThreadLock)
                    {
                        // Inform start of ProcessingStatus OPERATION.
                        ControlExtensions.UIThreadBeginInvoke(this, () =>
                            {
                                if (ProcessingStatusEvent != null)
                                    ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                    {
                                        StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.Start,
                                        ProcessingMaxValue = ImageSources.Count
                                    });
                            });
                        AppendImageInternal(ImageSources);
                    }
                }
                catch (Exception e)
                {
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                    {
                        LastErrorMessage(e.Message);
                        if (ErrorOccurredEvent != null)
                            ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                        // Inform end of ProcessingStatus OPERATION.
                        if (ProcessingStatusEvent != null)
                            ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                            {
                                StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.End,
                                ProcessingValue = 0,
                                ProcessingMaxValue = ImageSources.Count
                            });
                    });
                }
            }
            catch (Exception er)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(er.Message);
                    ErrorOccurredEvent(this, "ImgThumbnailsCollection", "AppendImage", LastError);
                }
            }
        }

        /// <summary>   
        /// Inserts an image in the position.
        /// </summary>
        /// <param name="FileName">The image name to append. </param>
        /// <param name="Position">The image name to insert position on the collection container. </param>   
        public void InsertImage(string FileName, int Position)
        {
            try
            {
                this.InsertImageInternal(new List<string>() { FileName }, Position);
            }
            catch (Exception e)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(e.Message);
                    this.ErrorOccurredEvent(this, "ImgThumbnailsCollection", "InsertImage", LastError);
                }
            }
        }

        /// <summary>   
        /// Inserts an list of images files in the position.
        /// </summary>
        /// <param name="FileNames">The  images files to append. </param>
        /// <param name="Position">The image name to insert position on the collection container. </param>
        public void InsertImage(List<string> FileNames, int Position)
        {
            try
            {
                // Threa safe.
                lock (ThreadLock)
                {
                    // Inform start of ProcessingStatus OPERATION.
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                        {
                            if (ProcessingStatusEvent != null)
                                ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                {
                                    StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.Start,
                                    ProcessingMaxValue = FileNames.Count
                                });
                        });
                    // Check existing.
                    foreach (var itItem in FileNames)
                    {
                        if (this.Exists(itItem))
                        {
                            ControlExtensions.UIThreadBeginInvoke(this, () =>
                                {
                                    if (ErrorOccurredEvent != null)
                                    {
                                        LastErrorMessage("File already exists in thumbnails collection.");
                                        ErrorOccurredEvent(this, "ImgThumbnailsCollection", "InsertImage", LastError);
                                    }
                                    // Inform end of ProcessingStatus OPERATION.
                                    if (ProcessingStatusEvent != null)
                                        ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                        {
                                            StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.End,
                                            ProcessingValue = 0,
                                            ProcessingMaxValue = FileNames.Count
                                        });
                                });
                            // A duplicate ends the insert here, after both an error and an End
                            // status have been queued.
                            return;
                        }
                    }
                    this.InsertImageInternal(FileNames, Position);
                }
            }
            catch (Exception _e)
            {
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                    {
                        LastErrorMessage(_e.Message);
                        if (ErrorOccurredEvent != null)
                            this.ErrorOccurredEvent(this, "ImgThumbnailsCollection", "InsertImage", LastError);
                        // Inform end of ProcessingStatus OPERATION.
                        if (ProcessingStatusEvent != null)
                            ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                            {
                                StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.End,
                                ProcessingValue = 0,
                                ProcessingMaxValue = FileNames.Count
                            });
                    });
            }
        }

        /// <summary>   
        /// Inserts an list of image bytes in the position.
        /// </summary>
        /// <param name="ImageSource">The image bytes to append. </param>
        /// <param name="Position">The image name to insert position on the collection container. </param>   
        public void InsertImage(byte[] ImageSource, int Position)
        {
            try
            {
                this.InsertImageInternal(new List<byte[]>() { ImageSource }, Position);
            }
            catch (Exception e)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(e.Message);
                    this.ErrorOccurredEvent(this, "ImgThumbnailsCollection", "InsertImage", LastError);
                }
            }
        }

        /// <summary>   
        /// Inserts an list of image bytes in the position.
        /// </summary>
        /// <param name="ImageSources">The image bytes to append. </param>
        /// <param name="Position">The image name to insert position on the collection container. </param>
        public void InsertImage(List<byte[]> ImageSources, int Position)
        {
            try
            {
                // Threa safe.
                lock (ThreadLock)
                {
                    // Inform start of ProcessingStatus OPERATION.
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                        {
                            if (ProcessingStatusEvent != null)
                                ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                {
                                    StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.Start,
                                    ProcessingMaxValue = ImageSources.Count
                                });
                        });
                    this.InsertImageInternal(ImageSources, Position);
                }
            }
            catch (Exception _e)
            {
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                    {
                        LastErrorMessage(_e.Message);
                        if (ErrorOccurredEvent != null)
                            this.ErrorOccurredEvent(this, "ImgThumbnailsCollection", "InsertImage", LastError);
                        // Inform end of ProcessingStatus OPERATION.
                        if (ProcessingStatusEvent != null)
                            ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                            {
                                StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.End,
                                ProcessingValue = 0,
                                ProcessingMaxValue = ImageSources.Count
                            });
                    });
            }
        }

        /// <summary>   
        /// Removes an specificated image container from the collection.
        /// </summary>
        /// <param name="FileName">The image file name. </param>
        public void DeleteImage(string FileName)
        {
            try
            {
                DeleteImageInternal(FileName);
            }
            catch (Exception e)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(e.Message);
                    this.ErrorOccurredEvent(this, "ImgThumbnailsCollection", "DeleteImage", LastError);
                }
            }
        }

        /// <summary>   
        /// Removes an specificated image container by document position on the collection.
        /// </summary>
        /// <param name="Position">The image file position. </param>      
        public void DeleteImageAt(int Position)
        {
            try
            {
                this.DeleteImageInternalAt(Position);
            }
            catch (Exception e)
            {
                if (ErrorOccurredEvent != null)
                {
                    LastErrorMessage(e.Message);
                    this.ErrorOccurredEvent(this, "ImgThumbnailsCollection", "DeleteImageAt", LastError);
                }
            }
        }

        /// <summary>   
        /// IDisplays all containers added to the current collection.
        /// </summary>
        /// <remarks>Function internal operations and used for display control purposes.</remarks>       
        public void Display()
        {
            AppendCollectionToUI();
        }

        /// <summary>   
        /// Close all internal elements and components, remove handler for each containers.
        /// </summary>
        public void Close()
        {
            // This order is important.
            for (int i = imageThumbnailsContainers.Count - 1; i >= 0; i--)
            {
                if (imageThumbnailsContainers[i].GetImageThumbnails() != null)
                {
                    // Handlers are detached before Dispose so that a disposed container raises
                    // nothing back into this collection.
                    imageThumbnailsContainers[i].GetImageThumbnails().ThumbnailDragStarted -= new ImgThumbnails.ThumbnailDragStartedHandler(Thumbnails_ThumbnailDragStarted);
                    imageThumbnailsContainers[i].GetImageThumbnails().ThumbnailSelected -= new ImgThumbnails.ThumbnailSelectedHandler(Thumbnails_ThumbnailChanged);
                    imageThumbnailsContainers[i].Dispose();
                    imageThumbnailsContainers[i] = null;
                }
                // After the slot is set to null, Remove(null) deletes the first null entry.
                // Because the loop walks from the end, that is this slot as long as no earlier
                // slot is null.
                imageThumbnailsContainers.Remove(imageThumbnailsContainers[i]);
            }
        }
        #endregion

        #region Internals
        /// <summary>   
        /// Removes the related container and displays the collection on UI.
        /// </summary>
        void DisplayComponents()
        {
            if (this.ImgEditRelatedContainer != null)
            {
                // A closed image drops its container, and the remaining rows are then laid out
                // again.
                RemoveImgThumbnailsContainer(ImgEditRelatedContainer);
                AppendCollectionToUI();
            }
        }

        /// <summary>   
        /// Gets the selected thumbnails container.
        /// </summary>
        ImgThumbnailsContainer GetSelectedImgThumbnailsContainer()
        {
            // Get clicked container where is coming drop thumbnail.
            ImgThumbnailsContainer _clickedThumbnailsContainer = null;
            foreach (ImgThumbnailsContainer itElement in imageThumbnailsContainers)
            {
                // The first selected container wins. ClearSelected keeps at most one selected when
                // selection comes from a click.
                if (itElement.IsSelected)
                {
                    _clickedThumbnailsContainer = itElement;
                    break;
                }
            }
            return _clickedThumbnailsContainer;
        }

        /// <summary>   
        /// Displays the dragged thumbnail control at the clicked position.
        /// </summary>
        /// <param name="e"> The clicked thumbnail object. </param>
        void DisplayDragThumbnailControl(ThumbnailObject e)
        {
            // Remove any drag thumbnail control.
            try
            {
                DragDropCanvas.Children.Clear();
                if (dragThumbnailControl != null) dragThumbnailControl.Dispose();

                // Added thumbnail to drag controls canvas and adjust to drag settings.
                dragThumbnailControl = new Thumbnail();
                DragDropCanvas.Children.Add(dragThumbnailControl);
                // The layout pass comes before sizing so the new Thumbnail has applied its
                // template before its content is set.
                DragDropCanvas.UpdateLayout();
                dragThumbnailControl.Width = e.CurrentThumbnail().Width;
                dragThumbnailControl.Height = e.CurrentThumbnail().Height;
                dragThumbnailControl.ThumbnailIndex(e.ThumbnailIndex);
                dragThumbnailControl.CurrentThumbnail(e.CurrentThumbnail().Stream());
                dragThumbnailControl.Opacity = 0.5;
                Canvas.SetLeft(dragThumbnailControl, clickedPosition.X);
                Canvas.SetTop(dragThumbnailControl, clickedPosition.Y);
            }
            catch (Exception _e)
            {
                if (ErrorOccurredEvent != null)
                {
                    ErrorOccurredEvent(this, "ImgThumbnailsCollection", "DisplayDragThumbnailControl", _e.Message);
                    LastErrorMessage(_e.Message);
                }
            }
        }

        /// <summary>   
        /// Moves the ImageThumbnails container.
        /// </summary>
        /// <param name="ContainerToMoveTo">The destination container. </param>
        /// <param name="ContainerToMoveTo">The destination position. </param>
        void MoveContainerThumbnails(ImgThumbnailsContainer ContainerToMoveTo, int Position)
        {
            // Move images thumbnails.
            if ((ImgEditRelatedContainer != null) && (clickedThumbnailObject != null))
            {
                bool _imageMoved = false;
                // When dropping into the same container, only a single selected page is reordered.
                // With several pages selected, nothing moves.
                if (ImgEditRelatedContainer.Equals(ContainerToMoveTo))
                {
                    // Get the image(s) stream(s) to move.
                    List<int> _selectedImagesToMove = ImgEditRelatedContainer.GetImageThumbnails().SelectedThumbnails;
                    if (_selectedImagesToMove != null)
                    {
                        if (_selectedImagesToMove.Count == 1)
                        {
                            int _oldPosition = 0;
                            foreach (int itIndex in _selectedImagesToMove)
                            {
                                _oldPosition = itIndex;
                                // Dropping a page on its own position is not counted as a move, so
                                // no refresh or save happens.
                                if (_oldPosition != Position)
                                {
                                    _imageMoved = true;
                                    ImgEditRelatedContainer.GetImageThumbnails().ImageManager.MovePage(_oldPosition, Position);
                                }
                            }
                            if (_imageMoved)
                            {
                                ContainerToMoveTo.GetImageThumbnails().ImgThumbnailsRefresh();
                                // Auto save writes the source document after a reorder. On a
                                // cross-document move, both documents are saved.
                                if (autoSaveImage)
                                    ImgEditRelatedContainer.GetImageThumbnails().ImageManager.SaveImage(false);
                                if (ParentImgEdit != null)
                                    Helper.InvokeMember(ParentImgEdit, "DisplayImagePreview", true);
                            }
                        }
                    }
                }
                else
                {
                    // Get the image(s) stream(s) to move.
                    List<int> _selectedImagesToMove = ImgEditRelatedContainer.GetImageThumbnails().SelectedThumbnails;
                    if (_selectedImagesToMove != null)
                    {
                        // Source pages are taken from the highest index down, so deleting one page
                        // never shifts the indexes still to be read. Each page is inserted at the
                        // same Position, so the lowest index ends up first. For selected pages 1
                        // and 3, page 3 goes in first, then page 1 goes in ahead of it, keeping
                        // the order 1, 3.
                        foreach (int itIndex in _selectedImagesToMove.OrderByDescending(it => it))
                        {
                            _imageMoved = true;
                            byte[] tempBytes =
                                ImgEditRelatedContainer.GetImageThumbnails().ImageManager.GetImagePageStream(itIndex, false, false);
                            // A null stream leaves the page in place, but _imageMoved is already
                            // true, so refresh and save still run.
                            if (tempBytes != null)
                            {
                                ContainerToMoveTo.GetImageThumbnails().ImageManager.InsertPage(tempBytes, Position, false);
                                // The page is deleted from the source only after its bytes were
                                // read and inserted into the target. If the stream is null, the
                                // page stays where it is.
                                ImgEditRelatedContainer.GetImageThumbnails().ImageManager.DeletePage(itIndex);
                            }
                        }
                        if (_imageMoved)
                        {
                            // Both containers are refreshed because their page counts changed.
                            ImgEditRelatedContainer.RefreshThumbnails();
                            ContainerToMoveTo.RefreshThumbnails();
                            if (autoSaveImage)
                            {
                                ImgEditRelatedContainer.GetImageThumbnails().ImageManager.SaveImage(false);
                                ContainerToMoveTo.GetImageThumbnails().ImageManager.SaveImage(false);
                            }
                            if (ParentImgEdit != null)
                                Helper.InvokeMember(ParentImgEdit, "DisplayImagePreview", true);
                        }
                    }
                }
            }
        }
        #endregion

        bool done;
        /// <summary>
        /// Internal append image(s) to the thumbnails collection.
        /// </summary>
        /// <param name="FileNames">My list of images files. </param>
        void AppendImageInternal(List<string> FileNames)
        {
            lock (ThreadLock)
            {
                // This clears done until AppendCollectionToUI sets it again. Until then, timer
                // refreshes are ignored.
                done = false;

                // Append the created image thumbnail to the thumbnail collection and update collection.
                foreach (string ItFileName in FileNames)
                {
                    ImgThumbnailsContainer tempThumbnailsContainer = CreateImgThumbnailsContainer();
                    tempThumbnailsContainer.ImageFileName(ItFileName);
                    imageThumbnailsContainers.Add(tempThumbnailsContainer);
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                    {
                        if (ProcessingStatusEvent != null)
                            ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                            {
                                StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.ImageProcessing,
                                ProcessingValue = 1,
                                ProcessingMaxValue = FileNames.Count,
                                Message = "Appending images.."
                            });
                    });
                }

                UpdatePositionSettings();
                AppendCollectionToUI();
            }
        }

        /// <summary>
        /// Internal append image(s) to the thumbnails collection.
        /// </summary>
        /// <param name="ImageSources">My list of images streams. </param>
        void AppendImageInternal(List<byte[]> ImageSources)
        {
            lock (ThreadLock)
            {
                done = false;
                foreach (byte[] ItStream in ImageSources)
                {
                    ImgThumbnailsContainer tempThumbnailsContainer = CreateImgThumbnailsContainer();
                    tempThumbnailsContainer.ImageStream(ItStream);
                    imageThumbnailsContainers.Add(tempThumbnailsContainer);
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                    {
                        if (ProcessingStatusEvent != null)
                            ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                            {
                                StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.ImageProcessing,
                                ProcessingValue = 1,
                                ProcessingMaxValue = ImageSources.Count,
                                Message = "Appending images.."
                            });
                    });
                }

                UpdatePositionSettings();
                AppendCollectionToUI();

                done = true;
            }
        }

        /// <summary>
        /// Internal insert image(s) to the thumbnails collection.
        /// </summary>
        /// <param name="FileNames">My list of images files. </param>
        /// <param name="Position">My collection insert Position. </param>
        void InsertImageInternal(List<string> FileNames, int Position)
        {
            lock (ThreadLock)
            {
                // Valid positions run from 0 to Count inclusive, where Count appends at the end.
                // Out-of-range positions do nothing and raise no error or End status.
                if (!(Position < 0 || Position > imageThumbnailsContainers.Count))
                {
                    done = false;
                    // Insert all containers.
                    foreach (string ItFileName in FileNames)
                    {
                        // Create container and insert to collection list of containers.
                        ImgThumbnailsContainer tempThumbnailsContainer = CreateImgThumbnailsContainer();
                        tempThumbnailsContainer.ImageFileName(ItFileName);
                        // Every item goes in at the same index, so the batch ends up reversed.
                        // Inserting A, B at 0 yields B, A ahead of the existing containers.
                        imageThumbnailsContainers.Insert(Position, tempThumbnailsContainer);
                        ControlExtensions.UIThreadBeginInvoke(this, () =>
                        {
                            if (ProcessingStatusEvent != null)
                                ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                {
                                    StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.ImageProcessing,
                                    ProcessingValue = 1,
                                    ProcessingMaxValue = FileNames.Count,
                                    Message = "Inserting images.."
                                });
                        });
                    }

                    // ReAssigns.
                    UpdatePositionSettings();
                    AppendCollectionToUI();
                    done = true;
                }
            }
        }

        /// <summary>
        /// Internal insert image bytes to the thumbnails collection.
        /// </summary>
        /// <param name="ImageSources">My list of images streams. </param>
        /// <param name="Position">My collection insert Position. </param>
        void InsertImageInternal(List<byte[]> ImageSources, int Position)
        {
            lock (ThreadLock)
            {
                // The same inclusive range 0..Count applies. Outside it, nothing is inserted.
                if (!(Position < 0 || Position > imageThumbnailsContainers.Count))
                {
                    done = false;
                    // Insert all containers.
                    foreach (byte[] ItStream in ImageSources)
                    {
                        // Create container and insert to collection list of containers.
                        ImgThumbnailsContainer tempThumbnailsContainer = CreateImgThumbnailsContainer();
                        tempThumbnailsContainer.ImageStream(ItStream);
                        // The same reversal applies here: the last stream in the list ends up at
                        // Position.
                        imageThumbnailsContainers.Insert(Position, tempThumbnailsContainer);
                        ControlExtensions.UIThreadBeginInvoke(this, () =>
                        {
                            if (ProcessingStatusEvent != null)
                                ProcessingStatusEvent(this, new ICProcessingStatusEventArgs()
                                {
                                    StatusType = ICProcessingStatusEventArgs.ProcessingStatusType.ImageProcessing,
                                    ProcessingValue = 1,
                                    ProcessingMaxValue = ImageSources.Count,
                                    Message = "Inserting images.."
                                });
                        });
                    }

                    // ReAssigns.
                    UpdatePositionSettings();
                    AppendCollectionToUI();
                    done = true;
                }
            }
        }

        /// <summary>
        /// Internal delete image from the thumbnails collection.
        /// </summary>
        /// <param name="FileName">The image file to remove. </param>
        void DeleteImageInternal(string FileName)
        {
            lock (ThreadLock)
            {
                done = false;

                // Remove all containers.
                int _oldPosition = IndexOf(FileName);
                if (_oldPosition > -1)
                {
                    // Remove.
                    ImgThumbnailsContainer tempThumbnailHolder = imageThumbnailsContainers[_oldPosition];
                    imageThumbnailsContainers.RemoveAt(_oldPosition);
                    if (tempThumbnailHolder != null)
                    {
                        ControlExtensions.UIThreadInvoke(this, () => ThumbnailsCollectionStackPanel.Children.Remove(tempThumbnailHolder));
                        tempThumbnailHolder.Dispose();
                        tempThumbnailHolder = null;
                    }

                    // ReAssigns.
                    UpdatePositionSettings();
                    AppendCollectionToUI();
                }

                done = true;
            }
        }

        /// <summary>
        /// Internal delete image at Position from the thumbnails collection.
        /// </summary>
        /// <param name="Position">My image Position to remove. </param>
        void DeleteImageInternalAt(int Position)
        {
            // Deletion requires 0 <= Position < Count. Anything else is ignored without reporting.
            if (!(Position < 0 || Position >= imageThumbnailsContainers.Count))
            {
                done = false;

                // Remove.
                ImgThumbnailsContainer tempThumbnailHolder = imageThumbnailsContainers[Position];
                imageThumbnailsContainers.RemoveAt(Position);
                if (tempThumbnailHolder != null) ControlExtensions.UIThreadInvoke(this, () => ThumbnailsCollectionStackPanel.Children.Remove(tempThumbnailHolder));
                // Only the Dispose call is conditional. The null assignment runs either way.
                if (tempThumbnailHolder != null) tempThumbnailHolder.Dispose(); tempThumbnailHolder = null;

                // ReAssigns.
                UpdatePositionSettings();
                AppendCollectionToUI();

                done = true;
            }
        }

        /// <summary>
        /// Updates all containers selected position property.
        /// </summary>
        void UpdatePositionSettings()
        {
            int count = 0;
            foreach (ImgThumbnailsContainer itContainer in imageThumbnailsContainers)
            {
                itContainer.SetThumbnailPosition(count);
                // The value passed here is the row's pixel offset (index * (height + bottom
                // margin)), not a horizontal coordinate. Row 2 with the defaults gets 2 * 202 =
                // 404.
                itContainer.SetHorizontalPosition(itContainer.GetThumbnailsContainerPosition() * (int)(collectionHeigth + itContainer.Margin.Bottom));
                count++;
            }
        }

        /// <summary>
        /// Create the thumbnails container.
        /// </summary>
        /// <returns>Returns the created container. </returns>    
        ImgThumbnailsContainer CreateImgThumbnailsContainer()
        {
            ImgThumbnailsContainer imageThumbnailContainer = new ImgThumbnailsContainer(License);
            imageThumbnailContainer.ParentImgThumbnailsCollection(this);
            imageThumbnailContainer.UpdateLayout();
            if (imageThumbnailContainer.GetImageThumbnails() != null)
            {
                imageThumbnailContainer.GetImageThumbnails().Background = Background;
                imageThumbnailContainer.GetImageThumbnails().DragStartDelay = dragStartDelay;
                // These subscriptions are paired with the removals in Close and
                // RemoveImgThumbnailsContainer.
                imageThumbnailContainer.GetImageThumbnails().ThumbnailDragStarted += new ImgThumbnails.ThumbnailDragStartedHandler(Thumbnails_ThumbnailDragStarted);
                imageThumbnailContainer.GetImageThumbnails().ThumbnailSelected += new ImgThumbnails.ThumbnailSelectedHandler(Thumbnails_ThumbnailChanged);
                imageThumbnailContainer.GetImageThumbnails().LoadOnCollectionChanged = true;
                imageThumbnailContainer.GetImageThumbnails().DisplayAnnotations(false);
            }
            imageThumbnailContainer.ImageCaption(collectionCaptionText);
            // Each row gets the collection height in effect when it was created. CollectionHeight
            // changes apply to existing rows on the next AppendCollectionToUI.
            imageThumbnailContainer.Height = collectionHeigth;
            // ActualWidth is 0 until the panel has been laid out, so containers created early
            // start with zero width.
            imageThumbnailContainer.Width = ThumbnailsCollectionStackPanel.ActualWidth;
            imageThumbnailContainer.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            imageThumbnailContainer.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // This bottom margin of 2 is part of the row pitch that the hit test and visibility
            // code compute. Changing it shifts every row position.
            imageThumbnailContainer.Margin = new Thickness(0, 0, 0, 2);
            return imageThumbnailContainer;
        }

        /// <summary>
        /// Removes one thumbnail container from collection containers list.
        /// </summary>
        /// <param name="_imageThumbnailsContainer">The image thumbnails container. </param>   
        void RemoveImgThumbnailsContainer(ImgThumbnailsContainer _imageThumbnailsContainer)
        {
            // Remove events.
            if (_imageThumbnailsContainer != null)
            {
                if (_imageThumbnailsContainer.GetImageThumbnails() != null)
                {
                    _imageThumbnailsContainer.GetImageThumbnails().ThumbnailDragStarted -= new ImgThumbnails.ThumbnailDragStartedHandler(Thumbnails_ThumbnailDragStarted);
                    _imageThumbnailsContainer.GetImageThumbnails().ThumbnailSelected -= new ImgThumbnails.ThumbnailSelectedHandler(Thumbnails_ThumbnailChanged);
                    _imageThumbnailsContainer.Dispose();
                }
                // The container is removed from the list and from the StackPanel's children.
                ControlExtensions.UIThreadInvoke(this, () => ThumbnailsCollectionStackPanel.Children.Remove(_imageThumbnailsContainer));
                imageThumbnailsContainers.Remove(_imageThumbnailsContainer);
            }
        }

        /// <summary>
        /// Append the image thumbnails collection on UI.
        /// </summary>
        void AppendCollectionToUI()
        {
            // This runs synchronously on the UI thread, so the containers are in the StackPanel
            // before the caller continues.
            ControlExtensions.UIThreadInvoke(this, () =>
            {
                lock (ThreadLock)
                {
                    this.BeginInit();
                    // Add the containers not yet displayed.
                    foreach (ImgThumbnailsContainer itContainer in imageThumbnailsContainers)
                    {
                        itContainer.ParentImgThumbnailsCollection(this);
                        itContainer.Height = collectionHeigth;
                        itContainer.Width = ThumbnailsCollectionStackPanel.Width;
                        ThumbnailsCollectionStackPanel.Height += collectionHeigth;
                        // Containers already in the panel are not added again. Only new ones are
                        // appended to the visual tree.
                        if (!ThumbnailsCollectionStackPanel.Children.Contains(itContainer))
                            ThumbnailsCollectionStackPanel.Children.Add(itContainer);
                    }
                    this.EndInit();
                    this.UpdateLayout();
                    // done is raised here so that the UpdateCollectionSettings call right below is
                    // not skipped.
                    done = true;
                    UpdateCollectionSettings();
                }
            });
        }

        /// <summary>
        /// Updates the UI thumbnails collection settings.
        /// </summary>
        void UpdateCollectionSettings()
        {
            lock (ThreadLock)
            {
                // The done flag blocks visibility refreshes while an add, insert or delete is
                // rebuilding the list. A refresh tick during that window is skipped.
                if (!done)
                    return;

                // Refresh all containers.
                this.BeginInit();

                // Loop the container collection to check for display and visibility.
                foreach (ImgThumbnailsContainer itContainer in imageThumbnailsContainers)
                {
                    // Translated offset scroll.
                    int verticalOffset = (int)this.ThumbnailsCollectionViewer.VerticalOffset;
                    int horizontalPosition = 0;
                    var _verticalPosition = itContainer.GetThumbnailsContainerPosition();
                    var _collectionHeigth = (collectionHeigth + itContainer.Margin.Bottom);
                    var _scrollMargin = verticalOffset;
                    // This uses the same row pitch as the hit test in
                    // GetImgThumbnailsContainerPosition. Row 0 with offset 250 gives -250, so a
                    // row of 200 spans -250..-50, misses the viewport and is hidden.
                    var _verticalPositionInScroll = (_verticalPosition * (int)_collectionHeigth) - _scrollMargin;

                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(horizontalPosition, 
                        _verticalPositionInScroll, (int)this.ActualWidth, (int)collectionHeigth);
                    // The viewport rectangle always starts at 0,0 because row positions are
                    // already shifted by the scroll offset.
                    System.Drawing.Rectangle arect = new System.Drawing.Rectangle(0, 0, (int)this.ActualWidth, (int)this.ActualHeight);

                    // Verify rectangle.
                    if (rect.IntersectsWith(arect))
                        itContainer.DisplayThumbnails();
                    else
                        itContainer.HideThumbnails();
                }
                this.EndInit();
            }
        }
    }
}
