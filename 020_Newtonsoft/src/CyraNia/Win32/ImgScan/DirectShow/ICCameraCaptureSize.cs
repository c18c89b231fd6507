/*
 * Width, height and color depth of one capture format a camera offers, as listed in
 * ICCamera.CaptureSizes.
 */
using System.Reflection;
namespace CyraNia.Win32.ImgScan.DirectShow
{
	[Obfuscation(Feature = "renaming", ApplyToMembers = true)]
	public class ICCameraCaptureSize
	{
		private object m_ParentObject;

		public ICCameraCaptureSize()
		{
		}

		public int Width { get; set; }

		public int Height { get; set; }

		public int ColorDepth { get; set; }
	}
}
