namespace CyraNia.Win32.Imaging
{
	/// <summary>
	/// Read-only view of a page's paper size for a property grid. Inch values come from the wrapped
	/// object directly, while the name and centimetre values come from its PaperSizeValue member.
	/// </summary>
	public class PagePaperSize
	{
		private CyraNia.Imaging.ICImagePaperSize _imagePaperSize;
		/// <summary>
		/// No null check is done, so a null paper size only fails when the grid first reads a
		/// property.
		/// </summary>
		public PagePaperSize(CyraNia.Imaging.ICImagePaperSize ImagePaperSize)
		{
			_imagePaperSize = ImagePaperSize;
		}

		#region Public properties

		/// <summary>
		/// Indicates information about image page paper inches X.
		/// </summary>
		[System.ComponentModel.Category("Image Page Paper Information")]
		[System.ComponentModel.Description("Image page X paper inches information.")]
		[System.ComponentModel.ReadOnly(true)]
		public double PaperInchesX
		{
			get
			{
				return _imagePaperSize.PaperInchesX;
			}
		}
		/// <summary>
		/// Indicates information about image page paper inches Y.
		/// </summary>
		[System.ComponentModel.Category("Image Page Paper Information")]
		[System.ComponentModel.Description("Image page Y paper inches information.")]
		[System.ComponentModel.ReadOnly(true)]
		public double PaperInchesY
		{
			get
			{
				return _imagePaperSize.PaperInchesY;
			}
		}
		/// <summary>
		/// Indicates information about image page paper name.
		/// </summary>
		[System.ComponentModel.Category("Image Page Paper Information")]
		[System.ComponentModel.Description("Image page paper name information.")]
		[System.ComponentModel.ReadOnly(true)]
		public string PaperName
		{
			// With no paper size set (PaperSizeValue null) the name is empty and the centimetre
			// values are 0; the inch getters do not go through it.
			get
			{
				if (_imagePaperSize.PaperSizeValue == null)
					return string.Empty;
				return _imagePaperSize.PaperSizeValue.Name;
			}
		}
		/// <summary>
		/// Indicates information about image page paper centimeters X.
		/// </summary>
		[System.ComponentModel.Category("Image Page Paper Information")]
		[System.ComponentModel.Description("Image page X paper centimeters information.")]
		[System.ComponentModel.ReadOnly(true)]
		public double PaperCmX
		{
			get
			{
				if (_imagePaperSize.PaperSizeValue == null)
					return 0;
				return _imagePaperSize.PaperSizeValue.cmX;
			}
		}
		/// <summary>
		/// Indicates information about image page paper centimeters Y.
		/// </summary>
		[System.ComponentModel.Category("Image Page Paper Information")]
		[System.ComponentModel.Description("Image page Y paper centimeters information.")]
		[System.ComponentModel.ReadOnly(true)]
		public double PaperCmY
		{
			get
			{
				if (_imagePaperSize.PaperSizeValue == null)
					return 0;
				return _imagePaperSize.PaperSizeValue.cmY;
			}
		}

		#endregion

		#region Internal methodes

		/// <summary>
		/// Swaps the wrapped paper size when the page changes. Values the grid already shows stay
		/// as they are until it refreshes.
		/// </summary>
		internal void UpdateImagePaperSize(CyraNia.Imaging.ICImagePaperSize ImagePaperSize)
		{
			this._imagePaperSize = ImagePaperSize;
		}
		#endregion
	}
}
