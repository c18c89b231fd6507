using System;

namespace CyraNia.Win32.Imaging
{
	/// <summary>
	/// Exposes the metadata of one image page to a property grid through the attributes on each
	/// property. It holds a reference, not a copy, so every edit made in the grid is written
	/// straight to the wrapped metadata object.
	/// </summary>
	public class PageMetadata
	{
		private CyraNia.Imaging.ICImageMetadata _imageMetadata;
		/// <summary>
		/// The argument is stored without a null check, so a null here only fails later, on the
		/// first property read or write.
		/// </summary>
		public PageMetadata(CyraNia.Imaging.ICImageMetadata ImageMetadata)
		{
			_imageMetadata = ImageMetadata;
		}

		#region Public properties

		/// <summary>
		/// Indicates information about image page artist.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page artist information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string Artist
		{
			get
			{
				return _imageMetadata.Artist;
			}
			// Setters forward the value unchanged and do no validation, so any rule on what is
			// accepted belongs to the wrapped metadata type.
			set
			{
				_imageMetadata.Artist = value;
			}
		}

		/// <summary>
		/// Indicates information about image page equipment maker.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page equipment maker information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string EquipmentMaker
		{
			get
			{
				return _imageMetadata.EquipmentMaker;
			}
			set
			{
				_imageMetadata.EquipmentMaker = value;
			}
		}

		/// <summary>
		/// Indicates information about image page equipment model.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page equipment model information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string EquipmentModel
		{
			get
			{
				return _imageMetadata.EquipmentModel;
			}
			set
			{
				_imageMetadata.EquipmentModel = value;
			}
		}
		/// <summary>
		/// Indicates information about image page used software.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page used software information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string SoftwareUsed
		{
			get
			{
				return _imageMetadata.SoftwareUsed;
			}
			set
			{
				_imageMetadata.SoftwareUsed = value;
			}
		}
		/// <summary>
		/// Indicates information about image page last modified date time.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page last modified date time information.")]
		[System.ComponentModel.ReadOnly(false)]
		public DateTime DateTimeLastModified
		{
			get
			{
				return _imageMetadata.DateTimeLastModified;
			}
			// Only the date part shown by the grid's editor is normally changed, and the value is
			// passed through as given, with no time zone conversion here.
			set
			{
				_imageMetadata.DateTimeLastModified = value;
			}
		}
		/// <summary>
		/// Indicates information about image page original date time.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page original date time information.")]
		[System.ComponentModel.ReadOnly(false)]
		public DateTime DateTimeOriginal
		{
			get
			{
				return _imageMetadata.DateTimeOriginal;
			}
			set
			{
				_imageMetadata.DateTimeOriginal = value;
			}
		}
		/// <summary>
		/// Indicates information about image page digitilized date time.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page digitilized date time information.")]
		[System.ComponentModel.ReadOnly(false)]
		public DateTime DateTimeDigitized
		{
			get
			{
				return _imageMetadata.DateTimeDigitized;
			}
			set
			{
				_imageMetadata.DateTimeDigitized = value;
			}
		}
		/// <summary>
		/// Indicates information about image page title.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page title information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string ImageTitle
		{
			get
			{
				return _imageMetadata.ImageTitle;
			}
			set
			{
				_imageMetadata.ImageTitle = value;
			}
		}
		/// <summary>
		/// Indicates information about image page comment.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page comment information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string UserComment
		{
			get
			{
				return _imageMetadata.UserComment;
			}
			set
			{
				_imageMetadata.UserComment = value;
			}
		}
		/// <summary>
		/// Indicates information about image page description.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page description information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string ImageDescription
		{
			get
			{
				return _imageMetadata.ImageDescription;
			}
			set
			{
				_imageMetadata.ImageDescription = value;
			}
		}
		/// <summary>
		/// Indicates information about image page copyright.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page copyright information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string ImageCopyright
		{
			get
			{
				return _imageMetadata.ImageCopyright;
			}
			set
			{
				_imageMetadata.ImageCopyright = value;
			}
		}
		/// <summary>
		/// Indicates information about image page document name.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page document name information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string DocumentName
		{
			get
			{
				return _imageMetadata.DocumentName;
			}
			set
			{
				_imageMetadata.DocumentName = value;
			}
		}
		/// <summary>
		/// Indicates information about image page name.
		/// </summary>
		[System.ComponentModel.Category("Image Metadata")]
		[System.ComponentModel.Description("Image page name information.")]
		[System.ComponentModel.ReadOnly(false)]
		public string PageName
		{
			get
			{
				return _imageMetadata.PageName;
			}
			set
			{
				_imageMetadata.PageName = value;
			}
		}
		
		#endregion

		#region Internal methodes

		/// <summary>
		/// Replaces the wrapped object so the same instance can be reused for another page. A grid
		/// showing this object will not refresh by itself, and it keeps showing the old values
		/// until it is told to reload.
		/// </summary>
		internal void UpdateMetadataStructure(CyraNia.Imaging.ICImageMetadata ImageMetadata)
		{
			this._imageMetadata = ImageMetadata;
		}

		#endregion
	}
}
