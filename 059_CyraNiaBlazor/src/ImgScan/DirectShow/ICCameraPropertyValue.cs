/*
 * Current value of one camera setting, together with whether it is under automatic control and
 * whether the number is a percentage rather than an actual value. Value, IsAuto and
 * IsPercentageValue live on a bound parent through UIElementHelper, or else in private fields.
 * IsManual and IsActualValue are inverse views of those two flags, so writing one changes the
 * other.
 */
using System;
using System.ComponentModel;
	

namespace CyraNia.Blazor.ImgScan.DirectShow
{
	public class ICCameraPropertyValue
	{
        private Object UIElementSource;

        #region --Fields--
        private Int32 _Value;
		private bool _IsAuto;
		private bool _IsPercentageValue;
		#endregion
		
		#region --Constructors--
		public ICCameraPropertyValue()
		{
		}

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ICCameraPropertyValue(object parentUIElement)
        {
            UIElementSource = parentUIElement;
        }
        #endregion
		
		#region --Properties--
		public Int32 Value
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    // The unboxing cast requires the parent's Value member to hold a boxed Int32.
                    // Null from a missing member throws.
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "Value");
                }
                else
                {
                    return this._Value;
                }
            }
			set
			{
                if (this.UIElementSource != null)
                {
                    // The value is converted to the parent member's type, and a failed write is
                    // silently dropped.
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "Value", value);
                }
                else
                {
                    this._Value = value;
                }
            }
		}

		public bool IsAuto
		{
            get
            {
                if (this.UIElementSource != null)
                {
                    // The unboxing cast throws when the parent lacks IsAuto or holds a non-bool
                    // value.
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsAuto");
                }
                else
                {
                    return this._IsAuto;
                }

            }
			set
			{
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "IsAuto", value);
                }
                else
                {
                    this._IsAuto = value;
                }
            }
		}

		public bool IsManual
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    // Going through IsAuto sends the read to the parent. Both branches return the
                    // negation of the same flag.
                    return !this.IsAuto;
                }
                else
                {
                    return !this._IsAuto;
                }
            }
			set
			{
                if (this.UIElementSource != null)
                {
                    // Writes the negation through IsAuto, so setting IsManual to true stores false
                    // on the parent.
                    this.IsAuto = !(value);
                }
                else
                {
                    this._IsAuto = !(value);
                }

            }
		}

		public bool IsActualValue
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    // Inverse of IsPercentageValue. When bound, it is read through that property
                    // so the parent's flag is used.
                    return !this.IsPercentageValue;
                }
                else
                {
                    return !this._IsPercentageValue;
                }
            }
			set
			{
                if (this.UIElementSource != null)
                {
                    // Setting IsActualValue to true stores false in IsPercentageValue on the
                    // parent.
                    this.IsPercentageValue = !(value);
                }
                else
                {
                    this._IsPercentageValue = !(value);
                }
            }
		}

		public bool IsPercentageValue
		{
            get
            {
                if (this.UIElementSource != null)
                {
                    // The unboxing cast throws when the parent has no IsPercentageValue member.
                    return (bool)UIElementHelper.GetObjectProperty(this.UIElementSource, "IsPercentageValue");
                }
                else
                {
                    return this._IsPercentageValue;
                }

            }
			set
			{
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "IsPercentageValue", value);
                }
                else
                {
                    this._IsPercentageValue = value;
                }

            }
		}
		#endregion
	}
}
