/*
 * Read-only view of a setting's allowed range: minimum, maximum, step, default and whether
 * automatic control applies. A bound instance reads each value from the parent's same-named member
 * through UIElementHelper. An unbound one returns its private fields, which nothing here assigns,
 * so they read as 0 and false. Range and DomainSize are derived from Minimum and Maximum, and
 * IsManual from IsAuto.
 */
using System;
using System.ComponentModel;


namespace CyraNia.Blazor.ImgScan.DirectShow
{
	public class ICCameraPropertyRange
	{
        private Object UIElementSource;

        #region --Fields--
        private Int32 _Minimum;
		private Int32 _Maximum;
		private Int32 _Step;
		private Int32 _Defaults;
		private bool _IsAuto;
		#endregion

		#region --Constructors--
		public ICCameraPropertyRange()
		{
		}

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ICCameraPropertyRange(object parentUIElement)
        {
            UIElementSource = parentUIElement;
        }
        #endregion
		
		#region --Properties--
		public Int32 Minimum
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    // The unboxing cast needs a boxed Int32 on the parent. A missing member gives
                    // null and the cast throws.
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "Minimum");
                }
                else
                {
                    return this._Minimum;
                }
            }
		}

		public Int32 Maximum
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "Maximum");
                }
                else
                {
                    return this._Maximum;
                }
            }
		}

		public Int32 Range
		{
			get
			{
				// Width of the interval. For example, Minimum -10 and Maximum 10 give 20.
				return (this.Maximum - this.Minimum);
			}
		}

		public Int32 DomainSize
		{
			get
			{
				// Counts the integers in the range including both ends, so -10..10 gives 21. Step
				// is not taken into account.
				return this.Range + 1;
			}
		}

		public Int32 Step
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "Step");
                }
                else
                {
                    return this._Step;
                }

            }
		}

		public Int32 Defaults
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "Defaults");
                }
                else
                {
                    return this._Defaults;
                }

            }
		}
		
		public bool IsAuto
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsAuto");
                }
                else
                {
                    return this._IsAuto;
                }
            }
		}

		public bool IsManual
		{
			get
			{
                // Reads through the IsAuto property, so a bound instance reflects the parent's
                // flag.
                return !(this.IsAuto);
            }
		}
		#endregion
	}
}
