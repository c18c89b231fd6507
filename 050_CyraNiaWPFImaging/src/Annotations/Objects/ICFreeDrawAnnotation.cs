/*
 * Keeps a freehand stroke as a list of ICPathValues points and shows it on a WPF Canvas through a
 * ShapeContainer. The points are carried in the Data string. SavePathValues joins them into Data,
 * and AddVisual parses them back when Data differs from the copy cached in _lastStringValues, so
 * that cache decides whether the container is reused or rebuilt. While drawing, AddFreeDrawPoint
 * appends points and passes them to a created container, and EndDrawing closes the stroke and
 * saves it. Container callbacks are relayed through this object's own events, and RemoveVisual
 * unhooks them and resets all drawing state.
 */
using CyraNia.Imaging.Annotations;
using CyraNia.WPF.Utilities;
using CyraNia.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    public partial class ICFreeDrawAnnotation : ICShapeAnnotation
    {

        #region Private Members

        /// <summary>
        /// Points of the stroke in drawing order. RemoveVisual sets this to null, so
        /// AddFreeDrawPoint and AddVisual create or parse a new list.
        /// </summary>
        private List<ICPathValues> _pathValues = new List<ICPathValues>();

        /// <summary>
        /// Copy of Data from the last parse or save. AddVisual compares it with Data to decide
        /// whether the current points and container are stale.
        /// </summary>
        private string _lastStringValues = string.Empty;

        /// <summary>
        /// Visual for the stroke. It is null until AddVisual builds it and again after
        /// RemoveVisual.
        /// </summary>
        private ShapeContainer _shapeContainer;

        /// <summary>
        /// Backing stores for the four overridden events below; only the container handlers at the
        /// end of the class raise them.
        /// </summary>
        private event ICAnnotationObject.MouseLeftButtonDownEventHandler _MouseLeftButtonDown;

        private event ICAnnotationObject.PositionChangedEventHandler _PositionChanged;

        private event ICAnnotationObject.SizeChangedEventHandler _SizeChanged;

        private event ICAnnotationObject.ModifiedEventHandler _Modified;

        /// <summary>
        /// Zoom passed to the last AddVisual. RefreshShapeAnnotation takes no zoom and reuses this
        /// one; it is reset to 1.0 on removal.
        /// </summary>
        private double _lastZoom = 1.0;

        #endregion

        #region Constructor

        public ICFreeDrawAnnotation()
            : base()
        {

            MInstance = new CyraNia.Imaging.Annotations.Objects.ICFreeDrawAnnotation();

            ICAnnotationType = CyraNia.WPF.Imaging.Annotations.AnnotationType.FreeDrawAnnotation;

        }

        #endregion
        #region Public Methods

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the live list rather than a copy, so callers see and can change the stroke. The
        /// result may be null after RemoveVisual.
        /// </summary>
        internal List<ICPathValues> PathValues()
        {
            return _pathValues;


        }

        internal string LastStringValues()
        {
            return _lastStringValues;


        }

        internal void SetLastStringValues(string value)
        {

            _lastStringValues = value;
        }

        /// <summary>
        /// True only when a last entry exists whose X2 and Y2 are both -2; a null or empty list
        /// gives false. AddFreeDrawPoint ignores new points while this holds.
        /// </summary>
        internal bool IsEndFreeDraw()
        {
            if (PathValues() != null &&
                PathValues().Count > 0 &&
                PathValues()[PathValues().Count - 1].X2 == -2 &&
                PathValues()[PathValues().Count - 1].Y2 == -2)
            {

                return true;

            }

            return false;
        }

        /// <summary>
        /// Custom accessors route subscriptions to the private backing events, so that the
        /// container handlers below can raise them.
        /// </summary>
        internal override event ICAnnotationObject.MouseLeftButtonDownEventHandler MouseLeftButtonDown
        {

            add
            {
                _MouseLeftButtonDown += value;
            }

            remove
            {
                _MouseLeftButtonDown -= value;
            }
        }

        internal override event ICAnnotationObject.PositionChangedEventHandler PositionChanged
        {

            add
            {
                _PositionChanged += value;
            }

            remove
            {
                _PositionChanged -= value;
            }
        }

        internal override event ICAnnotationObject.SizeChangedEventHandler SizeChanged
        {

            add
            {
                _SizeChanged += value;
            }

            remove
            {
                _SizeChanged -= value;
            }
        }

        internal override event ICAnnotationObject.ModifiedEventHandler Modified
        {

            add
            {
                _Modified += value;
            }

            remove
            {
                _Modified -= value;
            }
        }

        /// <summary>
        /// Serialises the points for Data as each entry's ToString followed by character code 2,
        /// then trims the final separator. For entries A and B the loop builds A, code 2, B, code
        /// 2, and the trim leaves A, code 2, B. A null or empty list gives an empty string.
        /// </summary>
        private string GetPathValues(List<ICPathValues> e)
        {
            string StrResult = string.Empty;

            if (e != null)
            {

                foreach (ICPathValues pathValue in e)
                {

                    StrResult += pathValue.ToString() + Convert.ToChar(2) + "";

                }

                if (StrResult.Length > 0)
                {

                    StrResult = StrResult.Remove(StrResult.Length - 1, 1);

                }

            }
            return StrResult;
        }

        /// <summary>
        /// Parses the Data format. It splits on character code 2 into entries and each entry on
        /// character code 1 into fields, read in order as X1, Y1, X2, Y2 via ToSafeInt. Empty
        /// pieces and pieces without exactly four fields are skipped, so a null or empty string
        /// gives an empty list.
        /// </summary>
        private List<ICPathValues> GetPathValues(string e)
        {

            List<ICPathValues> ResultList = new List<ICPathValues>();

            if (!string.IsNullOrEmpty(e))
            {
                var result = e.Split(Convert.ToChar(2));

                if (result.Length > 0)
                {

                    foreach (string strResult in result)
                    {

                        if (!string.IsNullOrEmpty(strResult))
                        {

                            var pathData = strResult.Split(Convert.ToChar(1));

                            if (pathData.Length == 4)
                            {
                                ICPathValues pathValue = new ICPathValues();
                                pathValue.X1 = pathData[0].ToSafeInt();
                                pathValue.Y1 = pathData[1].ToSafeInt();
                                pathValue.X2 = pathData[2].ToSafeInt();
                                pathValue.Y2 = pathData[3].ToSafeInt();
                                ResultList.Add(pathValue);
                            }
                        }
                    }
                }
            }

            return ResultList;
        }

        /// <summary>
        /// Hidden annotations add nothing. If Data changed since the last parse, RemoveVisual tears
        /// down the existing container and also nulls the points and the cache, so the branch below
        /// rebuilds from Data. Otherwise the existing container is added to the canvas again and
        /// refreshed.
        /// </summary>
        internal override void AddVisual(Canvas e, double zoom)
        {
            if (!IsVisible)
            {
                return;
            }

            _lastZoom = zoom;

            if (_lastStringValues != Data)
            {
                if (_shapeContainer != null)
                {
                    RemoveVisual(e);
                }

            }


            if (_shapeContainer == null)
            {

                _shapeContainer = new CyraNia.WPF.Imaging.Annotations.ShapeContainer();
                _shapeContainer.SetContainerPreviewMouseLeftButtonDown(ContainerPreviewMouseLeftButtonDown);
                _shapeContainer.SetContainerPreviewMouseLeftButtonUp(ContainerPreviewMouseLeftButtonUp);
                _shapeContainer.SetContainerModified(ContainerModified);
                _shapeContainer.SetContainerMouseLeftButtonDown(ContainerMouseLeftButtonDown);

                // Drops stale points when Data differs from the cache, so the check below parses
                // Data afresh. Points already present with a matching cache are kept.
                if (_lastStringValues != Data)
                {
                    if (_pathValues != null)
                    {
                        _pathValues.Clear();
                    }

                }
                if (_pathValues == null || _pathValues.Count == 0)
                {
                    if (!string.IsNullOrEmpty(Data))
                    {
                        _pathValues = GetPathValues(Data);
                    }

                }

                // Records what was parsed, so the next AddVisual reuses this container while Data
                // stays the same.
                _lastStringValues = Data;

                _shapeContainer.SetContainerShapeObject(this);
                SetContainerData(_shapeContainer);
                _shapeContainer.SetContainerIsProtected(IsProtected);
                _shapeContainer.SetContainerToolTip(ToolTip);
                _shapeContainer.IsContainerEnabled = IsSelected;
                _shapeContainer.SetContainerZoom(zoom);
                _shapeContainer.SetContainerLineWidth(LineWidth);
                // The fill uses the line colour with FillTransparency as its alpha channel.
                Color stroke = LineColor;
                stroke.A = FillTransparency;
                _shapeContainer.SetContainerFill(new SolidColorBrush(stroke));
                // The rotation value is cast through int to a ShapeContainer.RotationAngles
                // member.
                _shapeContainer.SetContainerRotationAngle((ShapeContainer.RotationAngles)(int)RotationAngle());
                // Resizing and moving stay off while the shape is still being drawn.
                _shapeContainer.SetContainerAllowResizeAndChangePosition(!isDrawingShape());
                // The Tag points back to this annotation, so code holding only the WPF element can
                // reach it.
                _shapeContainer.GetContainer().Tag = this;
                _shapeContainer.SetIsModified(true);
                e.Children.Add(_shapeContainer);


                SetIsModified(true);

            }
            else
            {
                e.Children.Add(_shapeContainer);
                RefreshShapeAnnotation();

            }



        }

        /// <summary>
        /// Reapplies line width, fill, zoom and tooltip to an existing container, using the zoom
        /// kept from AddVisual. It does nothing before the container exists.
        /// </summary>
        internal override void RefreshShapeAnnotation()
        {
            if (_shapeContainer != null)
            {
                _shapeContainer.SetContainerLineWidth(LineWidth);
                Color stroke = LineColor;
                stroke.A = FillTransparency;
                _shapeContainer.SetContainerFill(new SolidColorBrush(stroke));
                _shapeContainer.SetContainerZoom(_lastZoom);
                _shapeContainer.SetContainerToolTip(ToolTip);
                _shapeContainer.RefreshContainerShapePoints();

            }

        }

        /// <summary>
        /// Appends a point only while the stroke is open; X2 and Y2 start at 0, the values
        /// EndDrawing looks for. A point that equals the last one by ICPathValues.Equals is
        /// dropped, so holding the mouse still adds no repeats. The container receives the point
        /// only once it has been created.
        /// </summary>
        internal void AddFreeDrawPoint(Point value)
        {
            if (!IsEndFreeDraw())
            {
                ICPathValues pathValue = new ICPathValues(value.X, value.Y, 0, 0);

                if (_pathValues == null)
                {
                    _pathValues = new List<ICPathValues>();
                }


                if (_pathValues.Count > 0)
                {
                    if (_pathValues[_pathValues.Count - 1].Equals(pathValue))
                    {

                        return;
                    }
                }
                _pathValues.Add(pathValue);

                if (_shapeContainer != null)
                {
                    if (_shapeContainer.IsContainerCreated())
                    {
                        _shapeContainer.AddContainerShapePoint(pathValue);
                    }
                }


            }
        }

        /// <summary>
        /// Writes the points into Data but leaves _lastStringValues unchanged, so the next
        /// AddVisual treats Data as changed unless the caller also updates the cache, as
        /// ContainerModified does.
        /// </summary>
        internal void SavePathValues()
        {
            Data = GetPathValues(_pathValues);

        }

        /// <summary>
        /// Linear search that compares all four coordinates and returns the first matching
        /// position, or -1 when nothing matches.
        /// </summary>
        internal int GetPointIndex(ICPathValues path)
        {
            int Index = 0;

            foreach (ICPathValues pathValue in _pathValues)
            {
                if (pathValue.X1 == path.X1 && pathValue.X2 == path.X2 && pathValue.Y1 == path.Y1 && pathValue.Y2 == path.Y2)
                {
                    return Index;
                }
                Index += 1;
            }

            return -1;
        }

        /// <summary>
        /// Closes the stroke. The last entry is changed to -1, -1 only while both its X2 and Y2
        /// still hold the 0 that AddFreeDrawPoint set, and the container is then told drawing
        /// ended. Data is saved in every case; an empty or null list saves an empty string.
        /// </summary>
        internal void EndDrawing()
        {
            if (_pathValues != null)
            {
                if (_pathValues.Count > 0)
                {
                    ICPathValues last = _pathValues[_pathValues.Count - 1];

                    if (last.X2 == 0)
                    {
                        if (last.Y2 == 0)
                        {
                            last.X2 = -1;
                            last.Y2 = -1;
                            if (_shapeContainer != null)
                            {
                                _shapeContainer.EndDrawContainer();
                            }
                        }
                    }
                }
            }
            SavePathValues();
        }

        internal override void CopyZoom()
        {
        }

        /// <summary>
        /// Unhooks all four container handlers before clearing and disposing the container, so the
        /// container no longer refers to this annotation. It then clears the points, cache and zoom
        /// so the next AddVisual rebuilds from Data.
        /// </summary>
        internal override void RemoveVisual(Canvas e)
        {
            if (_shapeContainer != null)
            {
                _shapeContainer.RemoveContainerMouseLeftButtonDown(ContainerMouseLeftButtonDown);
                _shapeContainer.RemoveContainerPreviewMouseLeftButtonDown(ContainerPreviewMouseLeftButtonDown);
                _shapeContainer.RemoveContainerModified(ContainerModified);
                _shapeContainer.RemoveContainerPreviewMouseLeftButtonUp(ContainerPreviewMouseLeftButtonUp);
                _shapeContainer.GetContainer().Children.Clear();

                e.Children.Remove(_shapeContainer.GetContainer());
                _shapeContainer.Dispose();
                _shapeContainer = null;
            }

            if (_pathValues != null)
            {
                _pathValues.Clear();
                _pathValues = null;
            }

            _lastStringValues = string.Empty;
            _shapeContainer = null;
            _lastZoom = 1.0;

        }

        /// <summary>
        /// Any press on the container marks the annotation modified before the MouseLeftButtonDown
        /// subscribers run.
        /// </summary>
        private void ContainerPreviewMouseLeftButtonDown(object sender)
        {

            SetIsModified(true);

            if (this._MouseLeftButtonDown != null)
            {
                _MouseLeftButtonDown(this);
            }
        }

        /// <summary>
        /// A button release is reported to subscribers as Modified.
        /// </summary>
        private void ContainerPreviewMouseLeftButtonUp(object sender)
        {
            if (_Modified != null)
            {
                _Modified(this);
            }

        }

        /// <summary>
        /// Forwards the container's size and point as SizeChanged, passing the point before the
        /// size.
        /// </summary>
        private void ContainerMouseLeftButtonDown(object sender, ICSize size, Point e)
        {

            if (this._SizeChanged != null)
            {

                this._SizeChanged(this, e, size);

            }
        }

        /// <summary>
        /// Saves the current points into Data and sets the cache to match, so the next AddVisual
        /// keeps this container instead of rebuilding it. It then raises PositionChanged.
        /// </summary>
        private void ContainerModified(object sender)
        {

            SavePathValues();
            _lastStringValues = Data;

            if (this._PositionChanged != null)
            {

                this._PositionChanged(this);

            }
        }

        #endregion

    }

}
