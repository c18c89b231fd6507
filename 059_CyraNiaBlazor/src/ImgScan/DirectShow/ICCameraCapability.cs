/*
 * Describes one adjustable camera setting: which operations it supports, its allowed range and its
 * current value. An instance built with a parent object reads the support flags from that parent's
 * same-named members by reflection. It also wraps the parent's RangeValue and Value members in
 * range and value objects that read through in turn. Without a parent, every flag is false and the
 * range and value hold local defaults.
 */
using System;
using System.ComponentModel;


namespace CyraNia.Blazor.ImgScan.DirectShow
{
	public class ICCameraCapability
	{
        /// <summary>
        /// Null for the parameterless constructor, and also when ICCamera found no matching member
        /// on its own parent.
        /// </summary>
        private Object UIElementSource;

        #region --Fields-- 
        private bool _IsSupported;
		private bool _IsFullySupported;
		private bool _IsGetSupported;
		private bool _IsSetSupported;
		private bool _IsGetRangeSupported;
		private ICCameraPropertyRange _RangeValue;
		private ICCameraPropertyValue _Value;
		#endregion

		#region --Constructors-
		public ICCameraCapability()
		{
			_RangeValue = new ICCameraPropertyRange();
			_Value = new ICCameraPropertyValue();
		}

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ICCameraCapability(object parentUIElement)
        {
            _RangeValue = new ICCameraPropertyRange();
            _Value = new ICCameraPropertyValue();
            // The source is set before the nested wrappers are built. With a null parent, both
            // wrappers end up unbound, the same as with the parameterless constructor.
            this.UIElementSource = parentUIElement;
            _RangeValue = new ICCameraPropertyRange(UIElementHelper.GetObjectProperty(UIElementSource, "RangeValue")); 
            _Value = new ICCameraPropertyValue(UIElementHelper.GetObjectProperty(UIElementSource, "Value")); 
        }
        #endregion

        #region --Properties--
        /// <summary>
        /// When bound, the unboxing cast throws if the helper returns null, as it does for a
        /// missing member or any reflection failure. A bound parent therefore needs each flag
        /// member to be present.
        /// </summary>
        public bool IsSupported
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsSupported");
                }
                else
                {
                    return this._IsSupported;
                }
            }
        }

        public bool IsFullySupported
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsFullySupported");
                }
                else
                {
                    return this._IsFullySupported;
                }
            }
        }

        public bool IsGetSupported
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsGetSupported");
                }
                else
                {
                    return this._IsGetSupported;
                }
            }
        }

        public bool IsSetSupported
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsSetSupported");
                }
                else
                {
                    return this._IsSetSupported;
                }
            }
        }

        public bool IsGetRangeSupported
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsGetRangeSupported");
                }
                else
                {
                    return this._IsGetRangeSupported;
                }
            }
        }

        /// <summary>
        /// Get-only, so the range wrapper chosen at construction stays for the object's lifetime.
        /// </summary>
        public ICCameraPropertyRange RangeValue
        {
            get
            {
                return this._RangeValue;
            }
        }

        /// <summary>
        /// Assigning replaces the wrapper object only. Nothing is written to the parent.
        /// </summary>
        public ICCameraPropertyValue Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
            }
        }
        #endregion
    }
}
