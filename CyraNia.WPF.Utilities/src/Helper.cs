using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// The WPF helpers the WPF parts call (written from their callers, after 041's Silverlight
    /// helper and 048's EnumToList); the members of CyraNia.Utilities.Helper come with it.
    /// </summary>
    public class Helper : CyraNia.Utilities.Helper
    {
        /// <summary>
        /// An image resource of the calling assembly, "{FolderName}/{ImageName}"; null when it
        /// can't be had.
        /// </summary>
        public static BitmapImage GetResourceImage(string FolderName, string ImageName)
        {
            return ToBitmap(GetResourceObject(Assembly.GetCallingAssembly().GetName().Name, FolderName, ImageName));
        }

        /// <summary>
        /// A resource of the calling assembly, "{FolderName}/{ResourceName}"; null when it can't be had.
        /// </summary>
        public static byte[] GetResourceObject(string FolderName, string ResourceName)
        {
            return GetResourceObject(Assembly.GetCallingAssembly().GetName().Name, FolderName, ResourceName);
        }

        private static byte[] GetResourceObject(string AssemblyName, string FolderName, string ResourceName)
        {
            try
            {
                string separator = string.IsNullOrEmpty(FolderName) || FolderName.EndsWith("/") ? string.Empty : "/";
                Uri uri = new Uri("pack://application:,,,/" + AssemblyName + ";component/" + (FolderName ?? string.Empty).TrimStart('/') + separator + ResourceName);
                var resource = Application.GetResourceStream(uri);
                if (resource == null)
                    return null;
                using (MemoryStream ms = new MemoryStream())
                {
                    resource.Stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for a null or empty array and for bytes the image decoder rejects.
        /// </summary>
        public static BitmapImage ToBitmap(byte[] Image)
        {
            if (Image == null || Image.Length == 0)
                return null;
            try
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.StreamSource = new MemoryStream(Image);
                bmp.EndInit();
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        public static SolidColorBrush GetSolidColorFromHex(string HexColor)
        {
            return new SolidColorBrush(GetColorFromHex(HexColor));
        }

        /// <summary>
        /// Eight hex digits in AARRGGBB order, with or without a leading '#'.
        /// </summary>
        public static Color GetColorFromHex(string HexColor)
        {
            if (!HexColor.StartsWith("#"))
                HexColor = "#" + HexColor;

            return Color.FromArgb(Convert.ToByte(HexColor.Substring(1, 2), 16),
                Convert.ToByte(HexColor.Substring(3, 2), 16),
                Convert.ToByte(HexColor.Substring(5, 2), 16),
                Convert.ToByte(HexColor.Substring(7, 2), 16));
        }

        /// <summary>
        /// "#AARRGGBB", as GetColorFromHex reads it back.
        /// </summary>
        public static string ConvertToHex(Color ColorToConvert)
        {
            return "#" + ColorToConvert.A.ToString("X2") + ColorToConvert.R.ToString("X2") + ColorToConvert.G.ToString("X2") + ColorToConvert.B.ToString("X2");
        }

        public static bool IsInDesignMode
        {
            get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
        }

        /// <summary>
        /// The first element below Parent in the visual tree of type T with the given name; null when none.
        /// </summary>
        public static T FindChildElement<T>(DependencyObject Parent, string Name) where T : FrameworkElement
        {
            if (Parent == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(Parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(Parent, i);
                T element = child as T;
                if (element != null && element.Name == Name)
                    return element;
                element = FindChildElement<T>(child, Name);
                if (element != null)
                    return element;
            }
            return null;
        }

        /// <summary>
        /// The extensions (lower case, with the dot) of the image files the engine reads: GDI+'s
        /// formats and PDF.
        /// </summary>
        public static List<string> GetSupportedFileExtensions()
        {
            return new List<string> { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".pdf" };
        }

        public static bool IsFileExtensionSupported(string Extension)
        {
            return Extension != null && GetSupportedFileExtensions().Contains(Extension.ToLower());
        }

        /// <summary>
        /// The names and values of an enum, one EnumNameValue each, in the enum's order.
        /// </summary>
        public static List<EnumNameValue> EnumToList<T>()
        {
            Type enumType = typeof(T);
            List<EnumNameValue> enumNameValueList = new List<EnumNameValue>();
            foreach (object value in Enum.GetValues(enumType))
                enumNameValueList.Add(new EnumNameValue { Name = Enum.GetName(enumType, value), Value = Convert.ToInt32(value) });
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
}
