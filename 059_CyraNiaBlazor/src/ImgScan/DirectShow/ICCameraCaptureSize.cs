/*
 * Holds one capture format as width, height and colour depth. Each accessor uses the private
 * fields unless a source object is set, in which case it goes through UIElementHelper by member
 * name. The constructor leaves all three values at 0.
 */
using System;


namespace CyraNia.Blazor.ImgScan.DirectShow
{
	public class ICCameraCaptureSize
	{
        private Object UIElementSource;

        #region --Fields--
        private Int32 _Width;
		private Int32 _Height;
		private Int32 _ColorDepth;
		#endregion
		
		#region --Constructors--
		public ICCameraCaptureSize()
		{
		}
		#endregion
		
		#region --Properties--
		public Int32 Width
		{
			get
			{
                if (this.UIElementSource != null)
                {
                    // The direct (Int32) unboxing requires the source member to hold a boxed
                    // Int32. Null or any other numeric type throws, unlike the Convert.ToInt32
                    // reads in ICCamera.
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "Width");
                }
                else
                {
                    return this._Width;
                }

            }
			set
			{
                if (this.UIElementSource != null)
                {
                    // The helper converts value to the source member's type. A missing member or a
                    // failed conversion is ignored, and nothing is stored locally in that case.
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "Width", value);
                }
                else
                {
                    this._Width = value;
                }

            }
		}

		public Int32 Height
		{
            get
            {
                if (this.UIElementSource != null)
                {
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "Height");
                }
                else
                {
                    return this._Height;
                }

            }
            set
            {
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "Height", value);
                }
                else
                {
                    this._Height = value;
                }

            }
		}

		/// <summary>
		/// Stored as given, with no range check.
		/// </summary>
		public Int32 ColorDepth
		{
            get
            {
                if (this.UIElementSource != null)
                {
                    return (Int32)UIElementHelper.GetObjectProperty(this.UIElementSource, "ColorDepth");
                }
                else
                {
                    return this._ColorDepth;
                }

            }
            set
            {
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "ColorDepth", value);
                }
                else
                {
                    this._ColorDepth = value;
                }

            }
		}
		#endregion
	}
}
