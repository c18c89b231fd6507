using System;
using System.Reflection;

namespace CyraNia.Blazor.ImgScan.WIA
{
    /// <summary>
    /// Custom Attribute
    /// Contains The Width And Height of the PageSize
    /// </summary>
    public class PageSizeAttrib : Attribute
    {
        #region --Fields--
        private float _Width;
        private float _Height;
        #endregion

        #region --Constructors--
        public PageSizeAttrib(float width, float height)
        {
            this._Width = width;
            this._Height = height;
        }
        #endregion

        #region --Properties--
        /// <summary>
        /// The Width In 1 inch = 1000 hiemitire
        /// </summary>
        public float Width
        {
            get
            {
                return this._Width;
            }
            set
            {
                this._Width = value;
            }
        }

        /// <summary>
        /// The Height In 1 inch = 1000 hiemitire
        /// </summary>
        public float Height
        {
            get
            {
                return this._Height;
            }
            set
            {
                this._Height = value;
            }
        }
        #endregion

        #region --Methods--
        /// <summary>
        /// Returns the PageSize Custom Attribute of the PageSize enum Value
        /// </summary>
        /// <param name="value">The PageSize Value</param>
        public static PageSizeAttrib GetPageSizeValue(PageSize value)
        {
            // Looks up the enum field named by the value. An undefined numeric value has no such
            // field, so GetField returns null and the next call throws.
            PageSizeAttrib[] retval = value.GetType()
                                .GetField(value.ToString())
                                .GetCustomAttributes(typeof(PageSizeAttrib), false) as PageSizeAttrib[];
            // Returns null when the member carries no PageSizeAttrib.
            if (retval.Length == 0)
            {
                return null;
            }
            else
            {
                return retval[0];
            }
        }

        /// <summary>
        /// Returns the PageSize Custom Attribute of the PageSize enum Value Converted To Inches
        /// </summary>
        /// <param name="value">The PageSize Value</param>
        public static PageSizeAttrib GetPageInchesSizeValue(PageSize value)
        {
            PageSizeAttrib[] temp = value.GetType()
                .GetField(value.ToString())
                .GetCustomAttributes(typeof(PageSizeAttrib), false) as PageSizeAttrib[];
            if (temp.Length != 0)
            {
                // The stored units are divided by 1000 to give inches. For example, 8500 x 11000
                // gives 8.5 x 11. The result is a new instance, so the attribute itself is not
                // changed.
                PageSizeAttrib retval = new PageSizeAttrib(temp[0].Width / 1000, temp[0].Height / 1000);
                return retval;
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
