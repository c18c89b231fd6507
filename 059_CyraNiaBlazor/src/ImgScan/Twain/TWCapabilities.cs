/*
 * Holds scanner-wide settings, each kept in a private backing field or, when the private source
 * object is set, read and written on that object through the reflection helpers in
 * TWCapabilitiesCommon. Every property follows one pattern. It checks source and, if that is set,
 * forwards by a member name fetched from __KeywordHolder.__StringsHolder.GetString with a fixed
 * index. Otherwise it falls back to its own field. The constructor assigns three starting values
 * while source is still null, so they land in the backing fields.
 */
using System.ComponentModel;

namespace CyraNia.Blazor.ImgScan.Twain
{
    public class TWCapabilities
    {
        /// <summary>
        /// Runs with source still null, so each assignment goes through the setter into its backing
        /// field. The feeder flag starts false rather than null, the paper check starts true, and
        /// the transfer count starts at -1 instead of 0. The other nullable flags stay null until
        /// assigned.
        /// </summary>
        public TWCapabilities()
        {
            IsFeederEnabled = false;
            AbortWhenNoPaperDetected = true;
            ImageXferCount = -1;
        }
                
        /// <summary>
        /// With a source, GetValue looks for a public property and then a public field of that name
        /// on source and returns its raw value. A missing member or an exception it swallows comes
        /// back as null, which the bool? cast keeps as null.
        /// </summary>
        public bool? IsAutoDeskewEnabled 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(1742));
                }
                return autoDeskewEnabled;
            }
            // SetValue converts value to the forwarded member's own type before assigning it. The
            // early return leaves the backing field unchanged, so the field and source are not
            // kept in step.
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(1742), value);
                    return;
                }
                autoDeskewEnabled = value;
            }
        }
                
        /// <summary>
        /// Same forwarding pattern, keyed by the string at index 1784. Without a source it reads
        /// null until set.
        /// </summary>
        public bool? IsAutoBorderDetectionEnabled 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(1784));
                }
                return autoBorderDetectionEnabled;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(1784), value);
                    return;
                }
                autoBorderDetectionEnabled = value;
            }
        }
                
        public bool? IsAutoRotationEnabled 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(1844));
                }
                return autoRotationEnabled;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(1844), value);
                    return;
                }
                autoRotationEnabled = value;
            }
        }
                
        /// <summary>
        /// Forwarded by the string at index 1890. It is separate from DuplexTypeValue, and nothing
        /// here keeps the two consistent.
        /// </summary>
        public bool? IsDuplexEnabled 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(1890));
                }
                return duplexEnabled;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(1890), value);
                    return;
                }
                duplexEnabled = value;
            }
        }
                
        /// <summary>
        /// ReadOnly(true) only tells designers and property grids to treat this as read-only. Code
        /// can still call the setter below.
        /// </summary>
        [ReadOnly(true)]
        public CAP_DUPLEX? DuplexTypeValue 
        {
            get
            {
                if (source != null)
                {
                    // Unlike the bool flags, this read passes typeof(CAP_DUPLEX?), so the raw
                    // value runs through ConvertToValueType. Null stays null, and a number becomes
                    // the CAP_DUPLEX member with that value. A number that no member uses becomes
                    // the first member in declaration order.
                    return (CAP_DUPLEX?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(1924), typeof(CAP_DUPLEX?));
                }
                return duplexType;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(1924), value);
                    return;
                }
                duplexType = value;
            }
        }
                
        /// <summary>
        /// The constructor sets this to false, so on a fresh instance without a source it reads
        /// false, not null like its neighbours.
        /// </summary>
        public bool? IsFeederEnabled 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(1958));
                }
                return feederEnabled;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(1958), value);
                    return;
                }
                feederEnabled = value;
            }
        }
                
        public bool? IsAutoFeedEnabled 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(1992));
                }
                return autoFeedEnabled;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(1992), value);
                    return;
                }
                autoFeedEnabled = value;
            }
        }
                
        public bool? IsAutoScanEnabled 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2030));
                }
                return autoScanEnabled;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2030), value);
                    return;
                }
                autoScanEnabled = value;
            }
        }
                
        /// <summary>
        /// Non-nullable, so the field would default to false; the constructor makes it true. The
        /// forwarded read is a plain (bool) unboxing with no conversion, so the source member must
        /// hold a boxed bool.
        /// </summary>
        public bool AbortWhenNoPaperDetected 
        {
            get
            {
                if (source != null)
                {
                    return (bool)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2068));
                }
                return abortWhenNoPaperDetected;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2068), value);
                    return;
                }
                abortWhenNoPaperDetected = value;
            }
        }
                
        public bool? ShowProgressIndicator 
        {
            get
            {
                if (source != null)
                {
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2120));
                }
                return showProgressIndicator;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2120), value);
                    return;
                }
                showProgressIndicator = value;
            }
        }
                
        /// <summary>
        /// Starts at -1 from the constructor. The forwarded read casts straight to int with no
        /// conversion, so the source member must hold a boxed int.
        /// </summary>
        public int ImageXferCount 
        {
            get
            {
                if (source != null)
                {
                    return (int)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2166));
                }
                return imageXferCount;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2166), value);
                    return;
                }
                imageXferCount = value;
            }
        }
                
        /// <summary>
        /// Not set by the constructor, so it reads false on a fresh instance without a source.
        /// </summary>
        public bool CustomDSData 
        {
            get
            {
                if (source != null)
                {
                    return (bool)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2198));
                }
                return customDSData;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2198), value);
                    return;
                }
                customDSData = value;
            }
        }

        /// <summary>
        /// When non-null, every property reads and writes this object instead of its own backing
        /// field. The fields then keep whatever they held before.
        /// </summary>
        private object source;

        private bool? autoDeskewEnabled;

        private bool? autoBorderDetectionEnabled;

        private bool? autoRotationEnabled;

        private bool? feederEnabled;

        private bool? autoFeedEnabled;

        private bool? autoScanEnabled;

        private bool abortWhenNoPaperDetected;

        private bool? duplexEnabled;

        private CAP_DUPLEX? duplexType;

        private bool? showProgressIndicator;

        private int imageXferCount;

        private bool customDSData;
    }
}
