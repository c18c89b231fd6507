/*
 * Plain data holder for one capture device: name, frame rate, capture format, orientation,
 * per-feature capability objects and supported capture sizes. Orientation lives in one
 * RotateFlipType field that both flip flags read and rewrite, so setting one flag keeps the other.
 * The SuppressMessage attributes below depend on this symbol being defined.
 */
#define CODE_ANALYSIS
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using CyraNia.Shared.ImgScan.DirectShow;
namespace CyraNia.Win32.ImgScan.DirectShow
{
	[Obfuscation(Feature = "renaming", ApplyToMembers = true)]
	public class ICCamera
	{
		/// <summary>
		/// Set only by the constructor; null when the parameterless constructor is used.
		/// </summary>
		private object m_ParentObject;

		/// <summary>
		/// Single store for orientation behind RotateFlip, FlipHorizontal and FlipVertical.
		/// </summary>
		private RotateFlipType m_RotateFlip;

		public ICCamera() : this(null)
		{
		}

		/// <summary>
		/// Hidden from editors and property browsers; the parameterless constructor calls this with
		/// null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ICCamera(object parent)
		{
			this.m_ParentObject = parent;
		}

		[ReadOnly(true)]
		public string Name { get; set; }

		[ReadOnly(true)]
		public int Fps { get; set; }

		[ReadOnly(true)]
		public int CaptureWidth { get; set; }

		[ReadOnly(true)]
		public int CaptureHeight { get; set; }

		[ReadOnly(true)]
		public int CaptureBitsPerPixel { get; set; }

		[ReadOnly(true)]
		public bool HasFrameLimit
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// True only for RotateNoneFlipX or RotateNoneFlipXY. RotateNoneFlipXY shares its value
		/// with Rotate180FlipNone, so a plain 180° rotation reads as both flips, while
		/// Rotate90FlipX reads as neither.
		/// </summary>
		[SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "<Pending>")]
		[ReadOnly(true)]
		public bool FlipHorizontal
		{
			get
			{
				return this.m_RotateFlip == RotateFlipType.RotateNoneFlipX || this.m_RotateFlip == RotateFlipType.RotateNoneFlipXY;
			}
			set
			{
				// Reads the other axis first so that it survives. From RotateNoneFlipY, setting
				// true gives RotateNoneFlipXY and setting false gives RotateNoneFlipY. Every
				// result is a RotateNone member, so any 90 or 270 degree rotation is dropped.
				bool vertical = this.FlipVertical;
				this.RotateFlip = value ? (vertical ? RotateFlipType.RotateNoneFlipXY : RotateFlipType.RotateNoneFlipX) : (vertical ? RotateFlipType.RotateNoneFlipY : RotateFlipType.RotateNoneFlipNone);
			}
		}

		[ReadOnly(true)]
		[SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "<Pending>")]
		public bool FlipVertical
		{
			get
			{
				return this.m_RotateFlip == RotateFlipType.RotateNoneFlipY || this.m_RotateFlip == RotateFlipType.RotateNoneFlipXY;
			}
			set
			{
				bool horizontal = this.FlipHorizontal;
				this.RotateFlip = value ? (horizontal ? RotateFlipType.RotateNoneFlipXY : RotateFlipType.RotateNoneFlipY) : (horizontal ? RotateFlipType.RotateNoneFlipX : RotateFlipType.RotateNoneFlipNone);
			}
		}

		[ReadOnly(true)]
		public RotateFlipType RotateFlip
		{
			get
			{
				return this.m_RotateFlip;
			}
			set
			{
				this.m_RotateFlip = value;
			}
		}

		public ICCameraCapability PanDegrees { get; set; }

		public ICCameraCapability TiltDegrees { get; set; }

		public ICCameraCapability RollDegrees { get; set; }

		public ICCameraCapability ZoomMM { get; set; }

		public ICCameraCapability ExposureLGSEC { get; set; }

		public ICCameraCapability Iris10F { get; set; }

		public ICCameraCapability FocalLengthMM { get; set; }

		public ICCameraCapability Flash { get; set; }

		public ICCameraCapability Brightness { get; set; }

		public ICCameraCapability Contrast { get; set; }

		public ICCameraCapability Hue { get; set; }

		public ICCameraCapability Saturation { get; set; }

		public ICCameraCapability Sharpness { get; set; }

		public ICCameraCapability Gamma { get; set; }

		public ICCameraCapability ColorEnable { get; set; }

		public ICCameraCapability WhiteBalance { get; set; }

		public ICCameraCapability BackLightCompensation { get; set; }

		public ICCameraCapability Gain { get; set; }

		/// <summary>
		/// Starts as an empty list, so readers need not check for null unless null is assigned.
		/// </summary>
		[ReadOnly(true)]
		public List<ICCameraCaptureSize> CaptureSizes { get; set; } = new List<ICCameraCaptureSize>();

		/// <summary>
		/// Shows Name when it is set, otherwise the default type name.
		/// </summary>
		public override string ToString()
		{
			if (this.Name == null)
			{
				return base.ToString();
			}
			return this.Name;
		}
	}
}
