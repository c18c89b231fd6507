using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.IO;

namespace CyraNia.Win32.Utilities
{
    public class Helper
    {
        /// <summary>
        /// Load an Bitmap which is embedded in an assembly
        /// </summary>
        /// <param name="FolderName">Resource folder name</param>
        /// <param name="ImageName">The resource name of the image</param>
        /// <returns>Resource Bitmap. If it fails to load, it returns null</returns>
        public static Bitmap GetResourceImage(string FolderName, string ImageName)
        {
            // Resolves the assembly that called this method, so the call must come directly from
            // the assembly that embeds the resource. Only the simple name is used, not the full
            // display name.
            string execAsmFullName = Assembly.GetCallingAssembly().GetName().Name;
            // The manifest name is joined with dots, e.g. "MyApp" + "Images" + "logo.png" gives
            // "MyApp.Images.logo.png".
            return GetResourceImage(execAsmFullName, FolderName, ImageName);
        }
        /// <summary>
        /// Load an Image which is embedded in an assembly
        /// </summary>
        /// <param name="AssemblyFullName">Assembly full name</param>
        /// <param name="FolderName">Resource folder name</param>
        /// <param name="ImageName">The resource name of the image</param>
        /// <returns>Resource Bitmap. If it fails to load, it returns null</returns>
        public static Bitmap GetResourceImage(string AssemblyFullName, string FolderName, string ImageName)
        {
            //Get the executable assembly
            var assembly = Assembly.Load(AssemblyFullName);

            //Read resource image from the assembly
            Stream resource = assembly.GetManifestResourceStream(AssemblyFullName + "." + FolderName + "." + ImageName);
            //Check whether the stream is not empty
            if (resource != null && resource.Length > 0)
            {
                //Load an image into a bitmap from stream
                Bitmap image = new Bitmap(resource);
                // An empty stream yields null here, while GetResourceObject returns an empty array
                // for it. Bitmap(Stream) needs its stream to stay open for the bitmap's lifetime,
                // so it is not disposed here.
                return image;
            }
            else
                return null;

        }

        /// <summary>
        /// Load an object which is embedded in an assembly
        /// </summary>
        /// <param name="FolderName">Resource folder name</param>
        /// <param name="ResourceName">The resource name of the object</param>
        /// <returns>Resource bytes. If it fails to load, it returns null</returns>
        public static byte[] GetResourceObject(string FolderName, string ResourceName)
        {
            // Resolves the assembly that called this method, so the call must come directly from
            // the assembly that embeds the resource.
            string execAsmFullName = Assembly.GetCallingAssembly().GetName().Name;
            return GetResourceObject(execAsmFullName, FolderName, ResourceName);
        }
        /// <summary>
        /// Load an object which is embedded in an assembly
        /// </summary>
        /// <param name="AssemblyFullName">Assembly full name</param>
        /// <param name="FolderName">Resource folder name</param>
        /// <param name="ResourceName">The resource name of the object</param>
        /// <returns>Resource bytes. If it fails to load, it returns null</returns>
        public static byte[] GetResourceObject(string AssemblyFullName, string FolderName, string ResourceName)
        {
            //Get the executable assembly
            var assembly = Assembly.Load(AssemblyFullName);

            //Read resource inage from the assembly
            Stream resource = assembly.GetManifestResourceStream(AssemblyFullName + "." + FolderName + "." + ResourceName);

            //Check whether the stream is not empty
            if (resource != null)
            {
                //Load stream into a byte array buffer
                byte[] buffer = new byte[resource.Length];
                // Rewinds so the buffer is filled from the first byte of the resource.
                resource.Position = 0;
                resource.Read(buffer, 0, (int)resource.Length);

                return buffer;
            }
            else
                return null;
        }

        /// <summary>
        /// Get Color from a hex color string
        /// </summary>
        /// <param name="HexColor">Color in hex form with transparency (like #ffc20a5a)</param>
        /// <returns>Returns a System.Drawing.Color object</returns>
        public static Color GetColorFromHex(string HexColor)
        {
            // Expects eight hex digits in AARRGGBB order, e.g. "ffc20a5a" gives A=255, R=194,
            // G=10, B=90. Fewer digits make Substring throw, non-hex digits make Convert throw,
            // and extra characters are ignored.
            if (!HexColor.StartsWith("#"))
                HexColor = "#" + HexColor;
            //The below conversion is present in System.Drawing.ColorTranslator, but there is no option for ddAARRGGBB.
            //Below take is as 4 byte array, 1st byte is transparency, last three bytes are from the hex form color, where R=3rd byte, G=4th byte, B=5th byte
            return Color.FromArgb(
                    Convert.ToByte(HexColor.Substring(1, 2), 16), //Transparency
                    Convert.ToByte(HexColor.Substring(3, 2), 16), //Red
                    Convert.ToByte(HexColor.Substring(5, 2), 16), //Green
                    Convert.ToByte(HexColor.Substring(7, 2), 16)  //Blue
                   );
        }

        /// <summary>
        /// Convert a single byte to hex string
        /// </summary>
        /// <param name="ByteToConvert">a single byte</param>
        /// <returns>returns 2 character hex string</returns>
        public static string ConvertToHex(byte ByteToConvert)
        {
            return ByteToConvert.ToString("X2");
        }

        /// <summary>
        /// Convert a Byte Array to Hex String
        /// </summary>
        /// <param name="BytesToConvert">Source byte array</param>
        /// <returns>string object converted from byte array in a hex format</returns>
        public static string ConvertToHex(byte[] BytesToConvert)
        {
            // The result is "#" followed by two uppercase digits per byte, e.g. {0x0A, 0xFF} gives
            // "#0AFF". The builder grows past this initial capacity as needed.
            StringBuilder strbldrHex = new StringBuilder(BytesToConvert.Length + 1);
            strbldrHex.Append("#");
            for (int i = 0; i < BytesToConvert.Length; i++)
                strbldrHex.Append(BytesToConvert[i].ToString("X2"));
            return strbldrHex.ToString();
        }

        /// <summary>
        /// Convert a Color object to hex string
        /// </summary>
        /// <param name="ColorToConvert">Color object</param>
        /// <returns>string conterted from Color in a hex format</returns>
        public static string ConvertToHex(Color ColorToConvert)
        {
            // Produces "#AARRGGBB", the same layout GetColorFromHex reads, so the two round-trip.
            StringBuilder strbldrHex = new StringBuilder(8);
            strbldrHex.Append("#");
            strbldrHex.Append(ColorToConvert.A.ToString("X2"));
            strbldrHex.Append(ColorToConvert.R.ToString("X2"));
            strbldrHex.Append(ColorToConvert.G.ToString("X2"));
            strbldrHex.Append(ColorToConvert.B.ToString("X2"));
            return strbldrHex.ToString();
        }

        /// <summary>
        /// Convert byte array to string
        /// </summary>
        /// <param name="ByteArray">source byte array</param>
        /// <returns>string object converted from byte array</returns>
        public static string ToString(byte[] ByteArray)
        {
            // A default UTF8Encoding replaces invalid byte sequences with U+FFFD instead of
            // throwing.
            UTF8Encoding objUTF8Converter = new UTF8Encoding();
            return objUTF8Converter.GetString(ByteArray, 0, ByteArray.Length);
        }

        /// <summary>
        /// convert a string to byte array
        /// </summary>
        /// <param name="StringObject">source string object</param>
        /// <returns>byte array converted from a string</returns>
        public static byte[] ToByteArray(string StringObject)
        {
            UTF8Encoding objUTF8Converter = new UTF8Encoding();
            return objUTF8Converter.GetBytes(StringObject);
        }
        /// <summary>
        /// Converts an enum (of any type) into a List of EnumNameValue structures, where each
        /// structure consists of two entries, the Enum's value and the enum's name.
        /// </summary>
        /// <typeparam name="T">The type of enum to convert.</typeparam>
        /// <returns>A list of EnumNameValue structures one for each entry in the enum.</returns>
        public static List<EnumNameValue> EnumToList<T>()
        {
            Type enumType = typeof(T);

            // The cast only succeeds when T is an enum whose underlying type is int; any other T
            // throws before the loop runs.
            int[] enumValArray = (int[])Enum.GetValues(enumType);

            string[] enumNameArray = Enum.GetNames(enumType);

            // Stays null for an enum with no members, so callers get null rather than an empty
            // list.
            List<EnumNameValue> enumNameValueList = null;
            for (int i = 0; i < enumValArray.Length; i++)
            {
                if (enumNameValueList == null)
                    enumNameValueList = new List<EnumNameValue>();
                // Names and values are paired by index, since Enum.GetNames and Enum.GetValues
                // list members in the same value order.
                string name = enumNameArray[i];
                int val = (int)enumValArray.GetValue(i);
                enumNameValueList.Add(new EnumNameValue { Name = name, Value = val });
            }
            return enumNameValueList;
        }

        public class EnumNameValue
        {
            private string _Name;
            private int _Value;

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }

            public int Value
            {
                get { return _Value; }
                set { _Value = value; }
            }
        }

    }

    /// <summary>
    /// Raises ElementPressed once per press, when the mouse stays down on the control for
    /// delayMilliseconds. Releasing earlier cancels it.
    /// </summary>
    public class PressedControlHelper
    {
        private System.Windows.Forms.Control _Control;
        private bool _Pressed;
        private System.Windows.Forms.Timer _Timer;
        /// <summary>
        /// Truncated to whole milliseconds when the timer starts and must stay above zero, or
        /// setting Interval throws. Changes take effect at the next press.
        /// </summary>
        internal double delayMilliseconds = 1000.00; // in milliseconds - 1 second

        //Constructor
        public PressedControlHelper(System.Windows.Forms.Control UI)
        {
            //Create an instance of the Timer class
            _Timer = new System.Windows.Forms.Timer();
            _Control = UI;
            UI.MouseDown += _Control_MouseDown;
            UI.MouseUp += _Control_MouseUp;
        }

        #region EventHandler
        public event ControlPressedEventHandler ElementPressed;
        public delegate void ControlPressedEventHandler(System.Windows.Forms.Control sender);
        #endregion

        #region Properties
        protected bool Pressed
        {
            get { return _Pressed; }
            set { _Pressed = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each press discards the previous timer and builds a new one, so a fresh press always
        /// restarts the full delay.
        /// </summary>
        private void StartTimer()
        {
            // Tick is unhooked before stopping so a discarded timer can no longer call timer_Tick.
            if (_Timer != null)
            {
                //Stop timer
                _Timer.Tick -= timer_Tick;
                _Timer.Stop();
                _Timer = null; //Remove a timer
            }

            //Create Timer
            _Timer = new System.Windows.Forms.Timer();
            _Timer.Interval = (int)delayMilliseconds; //Timer only uses Int32 as interval
            _Timer.Tick += new EventHandler(timer_Tick);

            //Start timer
            _Timer.Start();
        }
        private void StopTimer()
        {
            if (_Timer != null)
            {
                //Stop timer
                _Timer.Tick -= timer_Tick;
                _Timer.Stop();
                _Timer = null; //Remove a timer
            }
        }

        //ElementPressed event will be fired when the mouse is pressed on an UIElement and 
        //stays there as long as the time interval
        protected virtual void timer_Tick(object sender, EventArgs e)
        {
            //Change the pressed property
            _Pressed = true;

            //Stop timer
            StopTimer();

            //Fire ElementPressed event
            if (ElementPressed != null)
                ElementPressed(_Control);
        }

        private void _Control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Cleared on every press so Pressed reflects only the current press.
            _Pressed = false;
            StartTimer();
        }

        private void _Control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Releasing before the delay stops the timer, so ElementPressed is not raised for a
            // short click.
            StopTimer();
        }
        #endregion
    }

    /// <summary>
    /// To get Product Name, Description, Company, Copyright Information, Trademark and Version of this Tool Set
    /// </summary>
    public static class AssemblyInformation
    {
        public const String AssemblyCompany = "CyraNia";
        public const String AssemblyCopyright = "Copyright © CyraNia 2011";
        public const String AssemblyVersion = "3.0.0.0";
        public const String AssemblyFileVersion = "3.0.0.0";
    }
}
