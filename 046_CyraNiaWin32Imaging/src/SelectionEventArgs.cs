/*
 * Carries an image selection's start point and, when given, its end point and size as read-only
 * event data.
 */
using System;
using System.Windows.Forms;

namespace CyraNia.Win32.Imaging
{
	public class SelectionEventArgs : EventArgs
	{
		private System.Drawing.Point imageSelectionStartPoint;
		private System.Drawing.Point imageSelectionEndPoint;
		private System.Drawing.Size imageSelectionSize;

		/// <summary>
		/// Only the start point is set here, so EndSelectionLocation and SelectionSize return
		/// zero-valued defaults of (0,0).
		/// </summary>
		public SelectionEventArgs(System.Drawing.Point StartSelectionLocation)
		{
			imageSelectionStartPoint = StartSelectionLocation;
		}

		/// <summary>
		/// The size is stored as passed and is not derived from the two points.
		/// </summary>
		public SelectionEventArgs(System.Drawing.Point StartSelectionLocation, System.Drawing.Point EndSelectionLocation, System.Drawing.Size SelectionSize)
		{
			imageSelectionStartPoint = StartSelectionLocation;
			imageSelectionEndPoint = EndSelectionLocation;
			imageSelectionSize = SelectionSize;
		}

		public System.Drawing.Point StartSelectionLocation
		{
			get
			{
				return imageSelectionStartPoint;
			}
		}
		public System.Drawing.Size SelectionSize
		{
			get
			{
				return imageSelectionSize;
			}
		}
		public System.Drawing.Point EndSelectionLocation
		{
			get
			{
				return imageSelectionEndPoint;
			}
		}
	}
}
