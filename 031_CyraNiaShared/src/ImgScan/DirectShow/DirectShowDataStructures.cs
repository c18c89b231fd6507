using System;
using System.ComponentModel;
using CyraNia.Utilities.Reflection;

namespace CyraNia.Shared.ImgScan.DirectShow
{
    /// <summary>
    /// Class represents single capability of the camera, that can
    /// request and release capability
    /// </summary>
    public class ICCameraCapability
    {
        /// <summary>
        /// When parent is set, every property reads and writes through it by name, and the private
        /// fields are never used.
        /// </summary>
        private object parent = null;
        private bool isSupported = false;
        private bool isFullySupported = false;
        private bool isGetSupported = false;
        private bool isSetSupported = false;
        private bool isRangeSupported = false;
        private ICCameraPropertyRange rv = new ICCameraPropertyRange();
        private ICCameraPropertyValue val = new ICCameraPropertyValue();

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ICCameraCapability()
        {
        }

        /// <summary>
        /// Clone constructor
        /// </summary>
        /// <param name="parent">A proxy pbject to clone</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public ICCameraCapability( object parent )
        {
            this.parent = parent;
            // The nested range and value wrap the parent's own nested objects, so their properties
            // also read through to the remote object.
            rv = new ICCameraPropertyRange( parent.GetProperty( "RangeValue", null ) );
            val = new ICCameraPropertyValue( parent.GetProperty( "Value", null ) );
        }

        /// <summary>
        /// Indicates whether the capability is negotiable by the driver
        /// </summary>
        public bool IsSupported
        {
            get
            {
                // With a parent, the result is unboxed straight to bool, so the parent must return
                // a boolean for this name; a null or other type throws.
                if(parent != null)
                    return (bool)parent.GetProperty("IsSupported",null);

                return isSupported;
            }
            set
            {
                    if(parent != null)
                        parent.SetProperty("IsSupported",value);
                    else
                        isSupported = value;
            }
        }

        /// <summary>
        /// Indicates whether a capability can be get and set, or get or set
        /// </summary>
        public bool IsFullySupported
        {
            get
            {
                if(parent != null)
                    return (bool) parent.GetProperty("IsFullySupported",null);

                return isFullySupported;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("IsFullySupported",value);
                else
                    isFullySupported = value;
            }
        }

        /// <summary>
        /// Indicates whether a get is supported
        /// </summary>
        public bool IsGetSupported
        {
            get
            {
                if(parent != null)
                    return (bool) parent.GetProperty("IsGetSupported",null);

                return isGetSupported;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("IsGetSupported",value);
                else
                    isGetSupported = value;
            }
        }

        /// <summary>
        /// Indicates whether a set is supported
        /// </summary>
        public bool IsSetSupported
        {
            get
            {
                if(parent != null)
                    return (bool) parent.GetProperty("IsSetSupported",null);

                return isSetSupported;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("IsSetSupported",value);
                else
                    isSetSupported = value;
            }
        }

        /// <summary>
        /// Indicates whether a get range is supported
        /// </summary>
        public bool IsGetRangeSupported
        {
            get
            {
                if(parent != null)
                    return (bool) parent.GetProperty("IsGetRangeSupported",null);

                return isRangeSupported;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("IsGetRangeSupported",value);
                else
                    isRangeSupported = value;
            }
        }

        /// <summary>
        /// Min and Max value of the capability and the capability
        /// step and default value
        /// </summary>
        public ICCameraPropertyRange RangeValue
        {
            get
            {
                if (parent != null)
                {
                    // The remote range is copied into the local rv instance rather than replacing
                    // it, so a reference a caller already holds sees the new numbers.
                    object value = parent.GetProperty("RangeValue", null);
                    if (value != null)
                    {
                        Helper.CopyObject(value, rv);
                    }
                    else
                    {
                        // A null remote range sets rv to null for good, and later reads then hand
                        // a null target to Helper.CopyObject.
                        rv = null;
                    }
                }

                // Without a parent this returns the locally held instance, which starts as an
                // empty range from the field initializer.
                return rv;
            }
            set
            {
                // With a parent the assigned object is passed through as is and rv is left
                // untouched.
                if(parent != null)
                    parent.SetProperty("RangeValue",value);
                else
                    rv = value;
            }
        }

        /// <summary>
        /// Current value of the capability and a flag
        /// to indicate whether manual or automatic control
        /// is active.
        /// </summary>
        public ICCameraPropertyValue Value
        {
            get
            {
                if(parent != null)
                {
                    // Each read re-fetches the remote value and copies it into the local val
                    // instance, so a held reference reflects the latest read.
                    object value = parent.GetProperty("Value",null);
                    if(value != null)
                    {
                        Helper.CopyObject(value,val);
                    }else
                    {
                        // A null remote value leaves val null, so later reads return null even if
                        // the remote object has a value again.
                        val = null;
                    }
                }
                
                return val;
            }
            set
            {
                if(parent != null)
                {
                    // With a parent, the incoming value is copied onto the remote object's value,
                    // so the assigned settings reach the remote side.
                    object nv = parent.GetProperty("Value", null);
                    if (nv != null)
                    {
                        Helper.CopyObject(value, nv);
                    }
                    
                }
                else
                {
                    // Without a parent the reference is stored, so later changes to the caller's
                    // object show through this property.
                    val = value;
                }
            }
        }
    }


    /// <summary>
    /// Class keeps frame size for capturing with the current
    /// video capture device
    /// </summary>
    public class ICCameraCaptureSize
    {
        /// <summary>
        /// A size built with a parent reads everything from it; one built from numbers keeps them
        /// locally with parent null.
        /// </summary>
        private object parent = null;
        private int width = 0;
        private int height = 0;
        /// <summary>
        /// Unlike width and height, colorDepth has no explicit initializer, though C# still
        /// defaults it to zero.
        /// </summary>
        private int colorDepth;

        /// <summary>
        /// Constructor for the class
        /// </summary>
        /// <param name="parent">Proxy pbject</param>
        public ICCameraCaptureSize( object parent )
        {
            this.parent = parent;
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="width">Width in pixels</param>
        /// <param name="height">Height in pixels</param>
        /// <param name="colorDepth">Color depth in bits</param>
        public ICCameraCaptureSize(int width, int height, int colorDepth)
        {
            this.width = width;
            this.height = height;
            this.colorDepth = colorDepth;
        }

        /// <summary>
        /// Width property
        /// </summary>
        public int Width
        {
            get
            {
                // The remote value is unboxed straight to int, so the parent must return a boxed
                // int for this name.
                if (parent != null)
                    return (int)parent.GetProperty("Width", null);
                else
                    return width;
            }
            set
            {
                if (parent != null)
                    parent.SetProperty("Width", value);
                else
                    width = value;
            }
        }

        /// <summary>
        /// Height property
        /// </summary>
        public int Height
        {
            get
            {
                if (parent != null)
                    return (int)parent.GetProperty("Height", null);
                else
                    return height;
            }
            set
            {
                if (parent != null)
                    parent.SetProperty("Height", value);
                else
                    height = value;
            }
        }

        /// <summary>
        /// Color depth property
        /// </summary>
        public int ColorDepth
        {
            get
            {
                if (parent != null)
                    return (int)parent.GetProperty("ColorDepth", null);
                else
                    return colorDepth;
            }
            set
            {
                if (parent != null)
                    parent.SetProperty("ColorDepth", value);
                else
                    colorDepth = value;
            }
        }
    }

    /// <summary>
    /// Class represents the minimum, maximum, range, step, default,
    /// isAuto and isManual property values of the capability
    /// </summary>
    public class ICCameraPropertyRange
    {
        /// <summary>
        /// The same instance holds either local fields or a parent to pass through to, never both
        /// at once.
        /// </summary>
        private object parent = null;
        private int minimum;
        private int maximum;
        private int step;
        private int defaults;
        private bool isAuto;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ICCameraPropertyRange()
        {
        }

        /// <summary>
        /// Clone constructor
        /// </summary>
        /// <param name="parent">Proxy object</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public ICCameraPropertyRange( object parent )
        {
            this.parent = parent;
        }

        /// <summary>
        /// Minimum range value of the capability
        /// </summary>
        public int Minimum
        {
            get
            {
                if(parent != null)
                    return (int)parent.GetProperty("Minimum",null);

                return minimum;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("Minimum",value);
                else
                    minimum = value;
            }
        }

        /// <summary>
        /// Maximum range value of the capability
        /// </summary>
        public int Maximum
        {
            get
            {
                if(parent != null)
                    return (int) parent.GetProperty("Maximum",null);

                return maximum;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("Maximum",value);
                else
                    maximum = value;
            }
        }

        /// <summary>
        /// Range of the capability
        /// </summary>
        public int Range
        {
            // Range is computed from Maximum and Minimum on each read, so with a parent it makes
            // two remote calls.
            get
            {
                // For Minimum 0 and Maximum 255, Range is 255; no check is made that Maximum is at
                // least Minimum, so the result can be negative.
                return (Maximum - Minimum);
            }
        }

        /// <summary>
        /// Number of steps of the capability
        /// </summary>
        public int DomainSize 
        {
            get
            {
                // This counts whole values from Minimum to Maximum inclusive, for example 0 to 255
                // gives 256, and it ignores Step.
                return Range + 1;
            }
        }

        /// <summary>
        /// Step value of the capability (the amount
        /// by which the value of the corresponding control
        /// is incremented or decremented when the user
        /// adjusts the control
        /// </summary>
        public int Step
        {
            get
            {
                if(parent != null)
                    return (int) parent.GetProperty("Step",null);

                return step;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("Step",value);
                else
                    step = value;
            }
        }

        /// <summary>
        /// Default value of the capability
        /// </summary>
        public int Defaults
        {
            get
            {
                if(parent != null)
                    return (int) parent.GetProperty("Defaults",null);

                return defaults;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("Defaults",value);
                else
                    defaults = value;
            }
        }

        /// <summary>
        /// Indicates that the capability can be handled by 
        /// the driver automatically
        /// </summary>
        public bool IsAuto
        {
            get
            {
                if(parent != null)
                    return (bool) parent.GetProperty("IsAuto",null);

                return isAuto;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("IsAuto",value);
                else
                    isAuto = value;
            }
        }

        /// <summary>
        /// Indicates that the capability can be set by the user
        /// </summary>
        public bool IsManual
        {
            // IsManual is only the inverse of IsAuto and cannot be set here; with a parent it
            // costs a remote read of IsAuto.
            get
            {
                return !IsAuto;
            }
        }
    }

    /// <summary>
    /// Class represents the current value of the capability,
    /// and a flag to indicate whether manual or automatic control
    /// is active
    /// </summary>
    public class ICCameraPropertyValue
    {
        /// <summary>
        /// As in the other types, a non-null parent diverts every read and write to it and the
        /// private fields go unused.
        /// </summary>
        private object parent = null;
        private int val;
        private bool isAuto;
        private bool isPercentageValue;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ICCameraPropertyValue()
        {
        }

        /// <summary>
        /// Clone constructor
        /// </summary>
        /// <param name="parent">Proxy object</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public ICCameraPropertyValue( object parent )
        {
            this.parent = parent;
        }

        /// <summary>
        /// Value of the capability
        /// </summary>
        public int Value
        {
            set
            {
                if(parent != null)
                    parent.SetProperty("Value",value);
                else
                    val = value;
            }
            get
            {
                if(parent != null)
                    return (int) parent.GetProperty("Value",null);

                return val;
            }
        }

        /// <summary>
        /// Indicates whether control is automatic
        /// </summary>
        public bool IsAuto
        {
            get
            {
                if(parent != null)
                    return (bool) parent.GetProperty("IsAuto",null);

                return isAuto;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("IsAuto",value);
                else
                    isAuto = value;
            }
        }

        /// <summary>
        /// Indicates whether control is manually
        /// </summary>
        public bool IsManual
        {
            // IsManual keeps no state of its own; setting it writes the inverse through IsAuto, so
            // with a parent the remote IsAuto changes.
            get
            {
                return !IsAuto;
            }
            set
            {
                IsAuto = !value;
            }
        }

        /// <summary>
        /// Indicates whether a control value is absolute
        /// </summary>
        public bool IsActualValue
        {
            // IsActualValue is stored as the inverse of IsPercentageValue, so the two can never
            // both be true.
            set
            {
                IsPercentageValue = !value;
            }
            get
            {
                return !IsPercentageValue;
            }
        }

        /// <summary>
        /// Indicates whether a control value is relative
        /// </summary>
        public bool IsPercentageValue
        {
            get
            {
                if(parent != null)
                    return (bool) parent.GetProperty("IsPercentageValue",null);

                return isPercentageValue;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("IsPercentageValue",value);
                else
                    isPercentageValue = value;
            }
        }

    }
}
