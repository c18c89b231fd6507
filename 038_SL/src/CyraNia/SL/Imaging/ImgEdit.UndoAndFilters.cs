using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Ink;
using CyraNia.SL.Imaging.Messages;
using CyraNia.SL.Utilities;
using CyraNia.Imaging.Contracts;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;


namespace CyraNia.SL.Imaging
{
    public partial class ImgEdit : Control,IDisposable 
    {
        #region Applied Filter's methods
       
        /// <summary>
        /// Applies undo on the modified image.
        /// These should be associated with a button control <B>Undo</B> to perform undo operation on the image.
        /// The undo is applied on the modified TIFF Image</summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = 3
        /// myImgEdit.ShapeType = ShapeType
        /// ' Undo
        /// myImgEdit.DrawnShapesVisibility = true
        /// myImgEdit.Undo()
        /// </example>
        public void Undo()
        {
            // When IsReadyToSelect returns false the call does nothing at all. ResetSelection is
            // not called, no message is sent and workingStartedHandler is not invoked. The caller gets no sign of
            // this.
            if (IsReadyToSelect() == false)
                return;

            // ResetSelection is called even though Undo sends no region. So every request, with or
            // without a region, drops the current selection.
            ResetSelection();

            MessageData messageData = new MessageData();
            messageData.SelectedPage = currentPage;
            messageData.SecurityValues = this.securityValues;
            // currentPage must be a valid index into ImagePages. Otherwise the indexer throws here, before
            // anything is sent and before workingStartedHandler runs.
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;

            // The resolved string is passed as the SOAP action, and it is the only thing that
            // tells this request from the others built the same way, such as Redo. Every method
            // uses its own constant, so copying a method without changing the constant would send
            // the wrong operation. The serializer type must stay MessageData, the type of the
            // body.
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889103), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            
            pushReceiver.Send(m);
            
            // This runs only after pushReceiver.Send has returned. If Send throws, workingStartedHandler is not invoked.
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                // workingStartedHandler always receives this control as its argument.
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Redo on the modified image.
        /// These should be associated with a button control <B>Redo</B> to perform redo operation on the image.
        /// The redo is applied on the modified TIFF Image</summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = 3
        /// myImgEdit.ShapeType = ShapeType
        /// ' Redo
        /// myImgEdit.Redo()
        /// </example>
        public void Redo()
        {
            // Identical to Undo except for the action constant. Keep the two in step when the
            // message layout changes.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();
            
            MessageData messageData = new MessageData();
            messageData.SelectedPage = currentPage;
            messageData.SecurityValues = this.securityValues; 
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations; 
                                                                                   
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889183), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Median filter on the modified image.
        /// This is associated with a button control <B>Median</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = 3
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies Median filter
        /// myImgEdit.FilterMedian()
        /// </example>
        public void FilterMedian()
        {
            // The request carries no RequestValues and no region, only currentPage, securityValues and the page's
            // annotations.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();

            MessageData messageData = new MessageData();
            messageData.SelectedPage = currentPage;
            messageData.SecurityValues = this.securityValues;
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;

            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889775), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Black and white filter on the modified image.
        /// This is associated with a button control <B>Black and white</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies Black and white filter
        /// myImgEdit.FilterBlackAndWhite(0.9)
        /// </example>
        public void FilterBlackAndWhite(float Value)
        {
            // Not region-aware: selectionArgs and hasSelection are never read, so SelectionRectangle is always null.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // The float is sent unchanged in FloatValue. Example: 0.9 is sent as 0.9f. No range
            // check is made here.
            vals.FloatValue = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues };
            // Attached after the initializer, like every other method, so ImagePages[currentPage] is
            // indexed only after the guard has passed.
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889847), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Invert filter on the modified image.
        /// This is associated with a button control <B>Invert</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Invert filter to the Selection rectangle 2
        /// myImgEdit.FilterInvert()
        /// </example>
        public void FilterInvert()
        {
            // Region-aware. The region is taken only if hasSelection is set, and the request has no
            // RequestValues.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            // When hasSelection is false, RectRegion stays null and SelectionRectangle is sent as null. When
            // hasSelection is true, selectionArgs must be non-null, because all four fields are read from it.
            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                // The four values are copied from selectionArgs here, before ResetSelection is called below,
                // so the request carries the selection as it was when the call started. Moving
                // ResetSelection above this block would send whatever selectionArgs holds after it runs.
                // Example: a selection starting at (10, 20) and sized 100 by 50 gives X = 10, Y =
                // 20, Width = 100 and Height = 50.
                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            // This runs only after RectRegion has been filled in, and the message below uses that
            // local copy, not selectionArgs.
            ResetSelection();
            MessageData messageData = new MessageData() { SelectedPage = currentPage, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889912), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Grayscale filter on the modified image.
        /// This is associated with a button control <B>Grayscale</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Grayscale filter to the Selection rectangle 2
        /// myImgEdit.FilterGrayScale()
        /// </example>
        public void FilterGrayScale()
        {
            // Same as FilterInvert apart from the action constant: the region is optional and
            // there are no RequestValues.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();
            MessageData messageData = new MessageData() { SelectedPage = currentPage, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889984), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Smooth filter on the modified image.
        /// This is associated with a button control <B>Smooth</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Smooth filter to the Selection rectangle 2
        /// myImgEdit.FilterSmooth()
        /// </example>
        public void FilterSmooth()
        {
            // Region-aware like FilterInvert, but it sends an empty ICRequestValues.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();
            // RequestValues is set to a new ICRequestValues with no field assigned, not to null.
            // FilterInvert and the edge filters leave RequestValues unset instead, so the two
            // shapes of request differ on the wire.
            ICRequestValues valuesRequest = new ICRequestValues();
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = valuesRequest, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889921), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Brightness filter on the modified image.
        /// This is associated with a button control <B>Brightness</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Brighness filter with value 51
        /// myImgEdit.FilterBrightness(51)
        /// </example>
        public void FilterBrightness(int Value)
        {
            // Region-aware, with the value carried in Int32Value.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // The full int range is passed on, with no check here. Example: 51 is sent as 51.
            vals.Int32Value = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889481), messageData,
                       new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies conrrast filter on the modified image.
        /// This is associated with a button control <B>Conrtrast</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Contrast filter with value 51
        /// myImgEdit.FilterContrast(51)
        /// </example>
        public void FilterContrast(sbyte Value)
        {
            // Region-aware, with the value carried in sbyteValue.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // sbyte limits the value to -128 through 127. A caller holding an int must cast, and
            // an unchecked cast wraps. Example: (sbyte)200 becomes -56.
            vals.sbyteValue = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889549), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies gamma correction filter on the modified image.
        /// This is associated with a button control <B>Gamma correction filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies the gamma correction filter with random values
        /// myImgEdit.FilterGamma(0.5, 1.5, 0.7)
        /// </example>
        public void FilterGamma(double RedValue, double GreenValue, double BlueValue)
        {
            // Region-aware, with one double per channel in Red, Green and Blue.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // The three doubles go through unchanged. Example: 0.5, 1.5, 0.7 are sent as they are.
            // No range check is made here.
            vals.Red = RedValue;
            vals.Green = GreenValue;
            vals.Blue = BlueValue;

            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889623), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies color filter on the modified image.
        /// This is associated with a button control <B>Color correction filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies the color filter with random values
        /// myImgEdit.FilterColor(51, 101, 200)
        /// </example>
        public void FilterColor(int RedValue, int GreenValue, int BlueValue)
        {
            // Region-aware. It shares the Red, Green and Blue fields with FilterGamma.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // The ints are widened into the same double fields Red, Green and Blue that
            // FilterGamma fills. Example: 51, 101, 200 become 51.0, 101.0, 200.0 with no loss,
            // since every int fits exactly in a double. Only the action string tells a colour
            // request from a gamma request.
            vals.Red = (double)RedValue;
            vals.Green = (double)GreenValue;
            vals.Blue = (double)BlueValue;

            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889696), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Gaussian filter on the modified image.
        /// This is associated with a button control <B>Gaussian Blur filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies the  Gaussian filter with random values
        /// myImgEdit.FilterGaussianBlur(50)
        /// </example>
        public void FilterGaussianBlur(int Value)
        {
            // Not region-aware, with the value carried in Int32Value.
            if (IsReadyToSelect() == false)
                return;

            ICRequestValues vals = new ICRequestValues();
            // The full int range is passed on, with no check here. Example: 50 is sent as 50.
            vals.Int32Value = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues };
            // This method never reads selectionArgs or hasSelection, so building messageData before ResetSelection does
            // not change what is sent. SelectionRectangle is always null here, whatever was
            // selected.
            ResetSelection();
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890277), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies MeanRemoval filter on the modified image.
        /// This is associated with a button control <B>Mean Removal filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies the  Mean Removal filter with random values
        /// myImgEdit.FilterMeanRemoval(50)
        /// </example>
        public void FilterMeanRemoval(int Value)
        {
            // Not region-aware, with the value carried in Int32Value.
            if (IsReadyToSelect() == false)
                return;

            ICRequestValues vals = new ICRequestValues();
            vals.Int32Value = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues };
            // As in FilterGaussianBlur, no selection is read, so SelectionRectangle is always null
            // and calling ResetSelection after the initializer does not affect the message.
            ResetSelection();
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890347), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies sharpen filter on the modified image.
        /// This is associated with a button control <B>Sharpen filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Sharpen filter to the Selection rectangle 2
        /// myImgEdit.FilterSharpen()
        /// </example>
        public void FilterSharpen()
        {
            // Region-aware, and like FilterSmooth it sends an empty ICRequestValues.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();
            // Same as FilterSmooth: an empty ICRequestValues is sent rather than null.
            ICRequestValues valuesRequest = new ICRequestValues();
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = valuesRequest, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890410), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies EmbosLaplacianInvert filter on the modified image.
        /// This is associated with a button control <B>EmbosLaplacianInvert filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' EmbosLaplacianInvert filter
        /// myImgEdit.FilterEmbossLaplacian()
        /// </example>
        public void FilterEmbossLaplacian()
        {
            // Same body as Undo apart from the action constant: no values and no region.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();

            MessageData messageData = new MessageData();
            messageData.SelectedPage = currentPage;
            messageData.SecurityValues = this.securityValues;
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;

            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890481), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies EdgeDetectQuick filter on the modified image.
        /// This is associated with a button control <B>EdgeDetectQuick filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' EdgeDetectQuick filter
        /// myImgEdit.FilterEdgeDetectQuick()
        /// </example>
        public void FilterEdgeDetectQuick()
        {
            // Same body as Undo apart from the action constant: no values and no region.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();

            MessageData messageData = new MessageData();
            messageData.SelectedPage = currentPage;
            messageData.SecurityValues = this.securityValues;
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;

            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890036), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies RandomJitter filter on the modified image.
        /// This is associated with a button control <B>RandomJitter filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies RandomJitter filter with random offset value 10
        /// myImgEdit.FilterRandomJitter(10)
        /// </example>
        public void FilterRandomJitter(Int16 Value)
        {
            // Region-aware, with the value carried in shortValue.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // Int16 limits the value to -32768 through 32767. Example: an unchecked (short)40000
            // wraps to -25536.
            vals.shortValue = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890099), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Moire filter on the modified image.
        /// This is associated with a button control <B>Moire filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Moire filter to the Selection rectangle 2
        /// myImgEdit.FilterMoire(1.3)
        /// </example>
        public void FilterMoire(double Value)
        {
            // Region-aware, with the value carried in DoubleValue.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();
            ICRequestValues valuesRequest = new ICRequestValues();
            // The double is passed on unchanged. Example: 1.3 is sent as 1.3. No range check is
            // made here.
            valuesRequest.DoubleValue = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = valuesRequest, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890161), messageData,
                        new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Edge Horizontal filter on the modified image.
        /// This is associated with a button control <B>Edge Horizontal filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Edge Horizontal filter to the Selection rectangle 2
        /// myImgEdit.FilterEdgeHorizontal()
        /// </example>
        public void FilterEdgeHorizontal()
        {
            // Region-aware, with no RequestValues.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();
            MessageData messageData = new MessageData() { SelectedPage = currentPage, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890234), messageData,
                        new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
                pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Edge Vertical filter on the modified image.
        /// This is associated with a button control <B>Edge Vertical filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Select a Rectangle using Region Selector on the control
        /// ' Region Selector is the mouse to drag over a portion of the image in the control. Let's consider it as Selection rectangle 2 for example
        /// ' Applies Edge Vertical filter to the Selection rectangle 2
        /// myImgEdit.FilterEdgeVertical()
        /// </example>
        public void FilterEdgeVertical()
        {
            // Region-aware, with no RequestValues, and the same body as FilterEdgeHorizontal apart
            // from the action constant.
            if (IsReadyToSelect() == false)
                return;

            ICRectangle RectRegion = null;

            if (hasSelection)
            {
                RectRegion = new ICRectangle();

                RectRegion.X = selectionArgs.StartSelectionLocation.X;
                RectRegion.Y = selectionArgs.StartSelectionLocation.Y;
                RectRegion.Width = selectionArgs.SelectionSize.Width;
                RectRegion.Height = selectionArgs.SelectionSize.Height;
            }

            ResetSelection();
            MessageData messageData = new MessageData() { SelectedPage = currentPage, SecurityValues = this.securityValues, SelectionRectangle = RectRegion };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890810), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);

            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Edge Kirsh filter on the modified image.
        /// This is associated with a button control <B>Edge Kirsh</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies Edge Kirsh filter with value 165
        /// myImgEdit.FilterEdgeKirsh(165)
        /// </example>
        public void FilterEdgeKirsh(byte Value)
        {
            // Not region-aware, with the value carried in ByteValue.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // byte limits the value to 0 through 255. Example: 165 fits, while an unchecked
            // (byte)300 wraps to 44.
            vals.ByteValue = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890880), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Prewitt filter on the modified image.
        /// This is associated with a button control <B>Prewitt filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies Prewitt filter with value 165
        /// myImgEdit.FilterEdgePrewitt(165)
        /// </example>
        public void FilterEdgePrewitt(byte Value)
        {
            // Same as FilterEdgeKirsh apart from the action constant.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // Same byte range as FilterEdgeKirsh, 0 through 255.
            vals.ByteValue = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890817), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }

        /// <summary>
        /// Applies Sobell filter on the modified image.
        /// This is associated with a button control <B>Sobell filter</B></summary>
        /// <example>
        /// # Modify DrawingColor, ShapeThickness, and ShapeType
        /// myImgEdit.DrawingColor = DrawingColor
        /// myImgEdit.ShapeThickness = drw_Thickness
        /// myImgEdit.ShapeType = ShapeType
        /// ' Applies Sobell filter with value 165
        /// myImgEdit.FilterEdgeSobell(165)
        /// </example>
        public void FilterEdgeSobell(byte Value)
        {
            // Same as FilterEdgeKirsh apart from the action constant.
            if (IsReadyToSelect() == false)
                return;

            ResetSelection();

            ICRequestValues vals = new ICRequestValues();
            // Same byte range as FilterEdgeKirsh, 0 through 255.
            vals.ByteValue = Value;
            MessageData messageData = new MessageData() { SelectedPage = currentPage, RequestValues = vals, SecurityValues = this.securityValues };
            messageData.ImagePageAnnotationObjects = this.image.ImagePages[currentPage].ImageAnnotations;  
            Message m = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070890888), messageData,
            new DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
            pushReceiver.Send(m);
            if (workingStartedHandler != null)			//if a function is assigned to the delegate then execute it. Its a standard. 
            {
                workingStartedHandler(this);			//its used because delegate is esentially a pointer
            }
        }
        #endregion
    
    }
}
