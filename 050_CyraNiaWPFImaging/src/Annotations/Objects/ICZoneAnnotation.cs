/*
 * Base for zone annotations, holding a zone ID and border and fill style values in qx() under g.bu
 * keys. These are the same keys that ICTextAnnotation uses for its matching style properties.
 * Every setter here follows one order: when __n85f3388168b68b68dccb372b() is true and the stored
 * value differs, it calls __n790aa4d503cc920c6307c03e(true), then it stores the value (LineWidth
 * only above zero). Drawing is left to subclasses.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
	public abstract class ICZoneAnnotation : ICAnnotationObject
	{
		[Description("Get or sets the annotation zone ID.")]
		[Category("ICZoneAnnotation")]
		public virtual int ZoneID
		{
			get
			{
				// Getters unbox with a direct cast, so each entry must hold exactly the declared
				// type; a boxed long under this key would throw InvalidCastException.
				return (int)qx()[g.bu(1692267035)];
			}
			// No range check here; any int, including zero and negatives, is stored.
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((int)qx()[g.bu(1692267035)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267035)] = value;
			}
		}

		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation border line width.")]
		public virtual double LineWidth
		{
			get
			{
				return (double)qx()[g.bu(1692267778)];
			}
			// Rejects zero, negatives and NaN with ArgumentOutOfRangeException and stores nothing;
			// e.g. 2.0 is stored while -1.0 throws.
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((double)qx()[g.bu(1692267778)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				if (value > 0.0)
				{
					qx()[g.bu(1692267778)] = value;
					return;
				}
				throw new ArgumentOutOfRangeException(g.bu(1692267778), g.bu(1692267250));
			}
		}

		[Description("Get or sets the annotation border line color.")]
		[Category("ICZoneAnnotation")]
		public virtual System.Windows.Media.Color LineColor
		{
			get
			{
				return (System.Windows.Media.Color)qx()[g.bu(1692267217)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((System.Windows.Media.Color)qx()[g.bu(1692267217)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267217)] = value;
			}
		}

		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation has back color.")]
		public virtual bool Fill
		{
			get
			{
				return (bool)qx()[g.bu(1692267201)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((bool)qx()[g.bu(1692267201)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267201)] = value;
			}
		}

		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation fill color.")]
		public virtual System.Windows.Media.Color FillColor
		{
			get
			{
				return (System.Windows.Media.Color)qx()[g.bu(1692267194)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((System.Windows.Media.Color)qx()[g.bu(1692267194)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267194)] = value;
			}
		}

		[Description("Get or sets the annotation fill transparency.")]
		[Category("ICZoneAnnotation")]
		public virtual byte FillTransparency
		{
			get
			{
				return (byte)qx()[g.bu(1692267178)];
			}
			// Any byte from 0 to 255 is accepted; this class does not apply it to FillColor's
			// alpha.
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((byte)qx()[g.bu(1692267178)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267178)] = value;
			}
		}
	}
}
