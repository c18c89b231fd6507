/*
 * Read-only description of the limits of one adjustable camera setting: minimum, maximum, step,
 * default value and whether the setting is automatic. Range and DomainSize are derived from these
 * fields on every read.
 */
using System;
using System.ComponentModel;
using System.Reflection;
namespace CyraNia.Win32.ImgScan.DirectShow
{
	[Obfuscation(Feature = "renaming", ApplyToMembers = true)]
	public class ICCameraPropertyRange
	{
		private object m_ParentObject;

		private int m_Minimum;

		private int m_Maximum;

		private int m_Step;

		private int m_Defaults;

		private bool m_IsAuto;

		public ICCameraPropertyRange() : this(null)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ICCameraPropertyRange(object parent)
		{
			this.m_ParentObject = parent;
		}

		public int Minimum
		{
			get
			{
				return this.m_Minimum;
			}
		}

		public int Maximum
		{
			get
			{
				return this.m_Maximum;
			}
		}

		public int Range
		{
			get
			{
				return Math.Abs(this.m_Maximum - this.m_Minimum);
			}
		}

		public int DomainSize
		{
			get
			{
				// Counts the settable values including both ends. Minimum 0, maximum 100 and step
				// 5 give 100/5+1 = 21. A zero step yields 0 rather than dividing by zero.
				return (this.m_Step != 0) ? (Math.Abs(this.m_Maximum - this.m_Minimum) / Math.Abs(this.m_Step) + 1) : 0;
			}
		}

		public int Step
		{
			get
			{
				return this.m_Step;
			}
		}

		public int Defaults
		{
			get
			{
				return this.m_Defaults;
			}
		}

		public bool IsAuto
		{
			get
			{
				return this.m_IsAuto;
			}
		}

		public bool IsManual
		{
			get
			{
				return !this.m_IsAuto;
			}
		}
	}
}
