/*
 * Mutable value for one camera setting, plus two flags: whether the device controls it
 * automatically and whether Value is a percentage or an actual value. Each flag pair is one stored
 * bool, so IsManual and IsActualValue are always the opposites of IsAuto and IsPercentageValue.
 */
using System.ComponentModel;
using System.Reflection;
namespace CyraNia.Win32.ImgScan.DirectShow
{
	[Obfuscation(Feature = "renaming", ApplyToMembers = true)]
	public class ICCameraPropertyValue
	{
		private object m_ParentObject;

		private bool m_IsAuto;

		private bool m_IsPercentageValue;

		public ICCameraPropertyValue() : this(null)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ICCameraPropertyValue(object parent)
		{
			this.m_ParentObject = parent;
		}

		public int Value { get; set; }

		public bool IsAuto
		{
			get
			{
				return this.m_IsAuto;
			}
			set
			{
				this.m_IsAuto = value;
			}
		}

		public bool IsManual
		{
			get
			{
				return !this.m_IsAuto;
			}
			set
			{
				this.m_IsAuto = !value;
			}
		}

		public bool IsActualValue
		{
			get
			{
				return !this.m_IsPercentageValue;
			}
			set
			{
				this.m_IsPercentageValue = !value;
			}
		}

		public bool IsPercentageValue
		{
			get
			{
				return this.m_IsPercentageValue;
			}
			set
			{
				this.m_IsPercentageValue = value;
			}
		}
	}
}
