/*
 * Sends image-processing, OCR, save, annotation-burn, paste and text-search requests for the
 * current page to a remote service through pushReceiver. Nearly every public method follows one
 * path. It checks IsReadyToSelect, captures the current selection or options, and clears the
 * selection with ResetSelection where the method calls it. It then packs everything into a
 * MessageData, serializes it into a SOAP 1.2 WS-Addressing Message whose action string names the
 * operation, and sends it. Most methods then raise workingStartedHandler. Shared instance state
 * such as currentPage, securityValues, image.ImagePages and the stored OCR and save options ties
 * the calls together, and the parameterless overloads replay options kept from earlier calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ServiceModel;

using CyraNia.Imaging.Contracts;
using CyraNia.Shared.ImgEdit;
using ICImageMetadata = CyraNia.Imaging.ICImageMetadata;
using ICRectangle = CyraNia.Imaging.Contracts.ICRectangle;

namespace CyraNia.SL.Imaging
{
    public partial class ImgEdit : Control, IDisposable
    {
        /// <summary>
        /// Sends a byte-valued filter for the current page and returns without waiting. If a
        /// selection exists, the filter request carries its bounds. Otherwise SelectionRectangle
        /// stays null and the whole page is covered. Filter methods down to FilterPixelate repeat
        /// these steps and differ only in the action string and which ICRequestValues fields they
        /// fill.
        /// </summary>
        public void FilterEdgeHomogenity(byte Value)
        {
            // When the control is not ready, the call does nothing: no message, no event and no
            // change to the selection.
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                // The rectangle is copied field by field from selectionArgs. For example, a
                // selection starting at (10, 20) with size 100 by 50 yields X=10, Y=20, Width=100,
                // Height=50.
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                // Reset runs only after the bounds were copied, so the request keeps the selection
                // values even if resetting changes selectionArgs.
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.ByteValue = Value;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                // The current page's annotation list is sent along, so the service receives the
                // annotations as they stand at send time.
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                // A new DataContractSerializer for MessageData writes the body, and the action
                // string tells the receiver which operation to run.
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterEdgeHomogenityMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                // The null check lets the send go ahead when nobody subscribed. Listeners are told
                // only after Send has been called.
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// The steps match FilterEdgeHomogenity. Only the action string differs, and Value travels
        /// in ByteValue.
        /// </summary>
        public void FilterCharImprovement(byte Value)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.ByteValue = Value;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterCharImprovementMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// The steps match the other byte-valued filters, with Value placed in ByteValue under the
        /// edge-difference action.
        /// </summary>
        public void FilterEdgeDifference(byte Value)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.ByteValue = Value;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterEdgeDifferenceMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// The steps match the other byte-valued filters, with Value placed in ByteValue under the
        /// edge-enhance action.
        /// </summary>
        public void FilterEdgeEnhance(byte Value)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.ByteValue = Value;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterEdgeEnhanceMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Unlike the byte filters, this one carries a double in DoubleValue and the anti-alias
        /// flag in BooleanValue.
        /// </summary>
        public void FilterSwirl(double Value, bool AntiAlias)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                // Value is passed unchanged, so no range is enforced on this side.
                reqValue.DoubleValue = Value;
                reqValue.BooleanValue = AntiAlias;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterSwirlMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Only BooleanValue is set, so every other ICRequestValues field keeps the default given
        /// by its constructor.
        /// </summary>
        public void FilterSphere(bool AntiAlias)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.BooleanValue = AntiAlias;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterSphereMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Value goes in ByteValue and AntiAlias in BooleanValue, the same pairing FilterSwirl uses
        /// with a double.
        /// </summary>
        public void FilterTimeWarp(byte Value, bool AntiAlias)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.ByteValue = Value;
                reqValue.BooleanValue = AntiAlias;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterTimeWarpMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// The Int16 argument goes into shortValue, and the anti-alias flag reuses BooleanValue.
        /// </summary>
        public void FilterWater(Int16 Value, bool AntiAlias)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.shortValue = Value;
                reqValue.BooleanValue = AntiAlias;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterWaterMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// The flag here is Grid, yet it still travels in BooleanValue. The receiver tells its
        /// meaning apart only by the action string.
        /// </summary>
        public void FilterPixelate(Int16 Value, bool Grid)
        {
            if (IsReadyToSelect())
            {
                ICRectangle icRect = null;
                if (hasSelection)
                {
                    icRect = new ICRectangle();
                    icRect.X = selectionArgs.StartSelectionLocation.X;
                    icRect.Y = selectionArgs.StartSelectionLocation.Y;
                    icRect.Width = selectionArgs.SelectionSize.Width;
                    icRect.Height = selectionArgs.SelectionSize.Height;
                }
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                reqValue.shortValue = Value;
                reqValue.BooleanValue = Grid;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues, SelectionRectangle = icRect };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "FilterPixelateMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Works on the whole current page. No selection rectangle or request values are sent,
        /// although any active selection is still cleared.
        /// </summary>
        public void RemoveBorders()
        {
            if (IsReadyToSelect())
            {
                ResetSelection();
                MessageData Data = new MessageData { SelectedPage = currentPage, SecurityValues = securityValues };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "RemoveBordersMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Unlike RemoveBorders, this request attaches no page annotations, only the page index and
        /// security values.
        /// </summary>
        public void AutoCropImage()
        {
            if (IsReadyToSelect())
            {
                ResetSelection();
                MessageData Data = new MessageData { SelectedPage = currentPage, SecurityValues = securityValues };
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "AutoCropImageMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Keeps the default of not preserving edges.
        /// </summary>
        public void DeskewImage()
        {
            DeskewImage(false);
        }

        public void DeskewImage(bool PreserveEdges)
        {
            if (IsReadyToSelect())
            {
                ResetSelection();
                ICRequestValues reqValue = new ICRequestValues();
                // The PreserveEdges flag is the only request value, and no selection rectangle is
                // sent.
                reqValue.BooleanValue = PreserveEdges;
                MessageData Data = new MessageData { SelectedPage = currentPage, RequestValues = reqValue, SecurityValues = securityValues };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "DeskewImageMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Replays the language, type and page type stored by the last call to the three-argument
        /// overload that got past its readiness check.
        /// </summary>
        public void OCRImage()
        {
            OCRImage(ocrLanguage, ocrType, ocrPageType);
        }

        /// <summary>
        /// Only the language changes, and the stored OCR type and page type are reused.
        /// </summary>
        public void OCRImage(ICImageOCRLanguages imageOCRLanguage)
        {
            OCRImage(imageOCRLanguage, ocrType, ocrPageType);
        }

        /// <summary>
        /// Builds ICImageOCRValues from the arguments and the stored OCR options, then sends them.
        /// It does not call ResetSelection, so the selection stays visible after the request.
        /// </summary>
        public void OCRImage(ICImageOCRLanguages imageOCRLanguage, ICImageOCRType imageOCRType, ICImageOCRPageType imageOCRPageType)
        {
            // The busy flag is cleared before the readiness check, so it is reset even when the
            // method then returns without sending.
            isOcrBusy = false;
            if (IsReadyToSelect())
            {
                // The settings are stored before the page-selection check, so a call rejected for
                // lacking a selection still changes what the parameterless overload replays.
                ocrLanguage = imageOCRLanguage;
                ocrType = imageOCRType;
                ocrPageType = imageOCRPageType;
                ICImageOCRValues ocrValues = new ICImageOCRValues();
                if (imageOCRPageType == ICImageOCRPageType.PageSelection)
                {
                    // This check tests selectionShape rather than hasSelection, which the filter
                    // methods use. The bounds still come from selectionArgs.
                    if (selectionShape != null)
                    {
                        ocrValues.SelectionRectangle = new ICRectangle();
                        ocrValues.SelectionRectangle.X = selectionArgs.StartSelectionLocation.X;
                        ocrValues.SelectionRectangle.Y = selectionArgs.StartSelectionLocation.Y;
                        ocrValues.SelectionRectangle.Width = selectionArgs.SelectionSize.Width;
                        ocrValues.SelectionRectangle.Height = selectionArgs.SelectionSize.Height;
                    }
                    else
                    {
                        // A PageSelection request without a selection sends nothing. It reports
                        // through errorOccurredHandler when one is attached and otherwise fails
                        // silently.
                        if (errorOccurredHandler != null)
                        {
                            errorOccurredHandler(this, "ImgEdit", "OCRimage", "PageSelectionOCRError");
                        }
                        return;
                    }
                }
                // Each enum is converted to its number and cast to the shared contract enum. Both
                // enums must therefore keep matching numeric values, so a language numbered 3 here
                // arrives as whatever member the shared enum numbers 3.
                ocrValues.ImageOCRLanguage = (CyraNia.Shared.Common.ICImageOCRLanguages)Convert.ToInt32(imageOCRLanguage);
                ocrValues.ImageOCRType = (Shared.Common.ICImageOCRType)Convert.ToInt32(imageOCRType);
                ocrValues.ImageOCRPageType = (CyraNia.Shared.ImgEdit.ICImageOCRPageType)Convert.ToInt32(imageOCRPageType);
                // The white list, black list, numeric-only and auto-orientation settings come from
                // instance state rather than parameters, so they must be set before this call.
                ocrValues.OCRWhiteList = ocrWhiteList;
                ocrValues.OCRBlackList = blackList;
                ocrValues.OCRNumericOnly = numericOnlyEnabled;
                ocrValues.OCRAutoOrientation = autoOrientationEnabled;
                ocrValues.SelectedPage = currentPage;
                ICOutputValues outValues = new ICOutputValues();
                // Only zone OCR sends the control's annotation objects in OutputValues. The page
                // annotations below are attached for every page type.
                if (imageOCRPageType == ICImageOCRPageType.ImageZoneOCR)
                {
                    outValues.ImageAnnotationObjects = GetAnnotationObjects();
                }
                MessageData Data = new MessageData { SelectedPage = currentPage, SecurityValues = securityValues, OutputValues = outValues, ImageOCRValues = ocrValues };
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "OCRImageMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Sends the abort for the current page without clearing the selection or raising
        /// workingStartedHandler.
        /// </summary>
        public void OCRImageAbort()
        {
            if (IsReadyToSelect())
            {
                MessageData Data = new MessageData { SelectedPage = currentPage, SecurityValues = securityValues };
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "OCRImageAbortMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
            }
        }

        /// <summary>
        /// Replays the format, compression and page options kept from the last call to the
        /// three-argument overload.
        /// </summary>
        public void SaveImageAs()
        {
            SaveImageAs(outputFormat, pritaRiaression, pageOptions);
        }

        /// <summary>
        /// This overload always saves every page, and that value is also stored for later
        /// parameterless saves.
        /// </summary>
        public void SaveImageAs(ICImageOutputFormat SaveImageFormat, ICPritaRiaression SavePritaRiaression)
        {
            SaveImageAs(SaveImageFormat, SavePritaRiaression, ICImageSavePageOptions.All);
        }

        /// <summary>
        /// Stores the chosen options, checks the page range when needed, then sends a single save
        /// request with the metadata, annotations and output settings.
        /// </summary>
        public void SaveImageAs(ICImageOutputFormat SaveImageFormat, ICPritaRiaression SavePritaRiaression, ICImageSavePageOptions PageOptions)
        {
            if (IsReadyToSelect())
            {
                ResetSelection();
                // These fields are updated before validation, so a save rejected for a bad range
                // still changes the defaults used by SaveImageAs().
                outputFormat = SaveImageFormat;
                pritaRiaression = SavePritaRiaression;
                pageOptions = PageOptions;

                // Metadata is gathered before the range checks, even though a failed check then
                // discards it.
                List<ICImageMetadata> IcMetadataCollection = GetPageMetadata();
                ICOutputValues outValues = new ICOutputValues();
                outValues.IsRemoteFile = isRemoteFile;
                // The file name is set only for remote files. For local saves ImageFilename keeps
                // its default.
                if (isRemoteFile)
                    outValues.ImageFilename = SaveRemoteFilePath;
                // A range save needs a non-empty list whose every index lies in [0, pageCount).
                // With pageCount 5, {0, 4} passes, {5} fails with pageRangeValueError, and an
                // empty list fails with pageRangeCountError.
                if (pageOptions == ICImageSavePageOptions.Range)
                {
                    if (pageRange == null || pageRange.Count == 0)
                    {
                        if (errorOccurredHandler != null)
                        {
                            errorOccurredHandler(this, "ImgEdit", "SaveImage", "pageRangeCountError");
                        }
                        return;
                    }
                    // The loop stops at the first out-of-range page and sends nothing.
                    foreach (int page in pageRange)
                    {
                        if (page < 0 || page >= pageCount)
                        {
                            if (errorOccurredHandler != null)
                            {
                                errorOccurredHandler(this, "ImgEdit", "SaveImage", "pageRangeValueError");
                            }
                            return;
                        }
                    }
                }
                // The enums travel as plain integers, so the receiver must read them with the same
                // numbering.
                outValues.ImageFormat = (int)outputFormat;
                outValues.PritaRiaression = (int)pritaRiaression;
                outValues.PageOptions = (int)pageOptions;
                // pageRange is sent even when PageOptions is not Range, and the receiver decides
                // whether to use it.
                outValues.PageRange = pageRange;
                outValues.ImageJPGQuality = jpgQuality;
                outValues.SaveCompressedStream = compressStream;
                outValues.ImageMetadata = IcMetadataCollection;
                // Unlike most requests here, save passes its annotations inside OutputValues and
                // leaves ImagePageAnnotationObjects unset.
                outValues.ImageAnnotationObjects = GetAnnotationObjects();

                MessageData Data = new MessageData { SelectedPage = currentPage, OutputValues = outValues, SecurityValues = securityValues };
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "SaveImageMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Targets the page currently shown.
        /// </summary>
        public void BurnAnnotations()
        {
            BurnAnnotations(currentPage);
        }

        /// <summary>
        /// Sends the annotations of the chosen page. PageNumber is used as the index and as
        /// SelectedPage with no range check here.
        /// </summary>
        public void BurnAnnotations(int PageNumber)
        {
            if (IsReadyToSelect())
            {
                ResetSelection();
                MessageData Data = new MessageData { SelectedPage = PageNumber, SecurityValues = securityValues };
                // The list comes from PageNumber, not currentPage, so burning another page sends
                // that page's annotations.
                Data.ImagePageAnnotationObjects = image.ImagePages[PageNumber].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "BurnAnnotationsMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// The paste position and the encoded image bytes are passed to the service unchanged, and
        /// no size or null check is made here.
        /// </summary>
        public void PasteIntoImage(int x, int y, byte[] ImageByteArray)
        {
            if (IsReadyToSelect())
            {
                ResetSelection();
                MessageData Data = new MessageData { SelectedPage = currentPage, SecurityValues = securityValues };
                // Clipboard data travels in its own ICClipboardManagement object rather than in
                // RequestValues.
                Data.ClipboardValues = new ICClipboardManagement();
                Data.ClipboardValues.X = x;
                Data.ClipboardValues.Y = y;
                Data.ClipboardValues.PasteImage = ImageByteArray;
                Data.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "PasteIntoImageMessageAction", Data, new DataContractSerializer(typeof(MessageData)));
                pushReceiver.Send(request);
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Starts a text search on the current page. A null or empty search string does nothing, as
        /// does a control that is not ready.
        /// </summary>
        public void SearchText(string Value, bool MatchAllWord, bool MatchCase, bool SearchUp)
        {
            if (IsReadyToSelect() && !string.IsNullOrEmpty(Value))
            {
                // Previous search results are cleared before the new search state is written, so
                // no highlights from an earlier query remain.
                ClearTextSearch();

                searchText = Value;
                // Start page and current search page both begin at the current page. For example,
                // searching from page 2 sets both to 2 before SendTextSearch runs.
                searchStartPage = currentPage;
                searchPage = searchStartPage;
                isSearching = false;
                SendTextSearch(Value, searchStartPage, searchPage, MatchAllWord, MatchCase, SearchUp);
            }
        }
    }
}
