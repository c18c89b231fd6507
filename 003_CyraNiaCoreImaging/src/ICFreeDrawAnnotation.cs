using System;
using System.ComponentModel;

namespace CyraNia.Core.Imaging
{
	/// <summary>
	/// The ICFreeDrawAnnotation class.
	/// Represents an free draw annotation.
	/// </summary> 

	public class ICFreeDrawAnnotation : ICShapeAnnotation
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ICFreeDrawAnnotation()
		{
		}

		#region Public properties

		/// <summary>
		/// Convert.ToBoolean reads a null "bSelectOn" as false, so selection reads as disabled
		/// until set.
		/// </summary>
		[Description("Get or sets  the annotation selection enabled value.")]
        [Category("ICFreeDrawAnnotation")]
        public bool EnableSelection
        {
            get { return Convert.ToBoolean(base.GetAttribute("bSelectOn")); }
            set { base.SetAttribute("bSelectOn", value); }
        }

		#endregion		

	}
}
