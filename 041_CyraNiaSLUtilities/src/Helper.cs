/*
 * Static helpers for a Silverlight application: they load a control's style, images or raw bytes
 * from packaged resources, convert between colors and hex text and between UTF-8 text and bytes,
 * strip accents or symbols from text, list enum members, spot right-to-left cultures and serialize
 * objects with DataContractSerializer. The resource methods share one pattern: they build a
 * relative Uri, ask Application.GetResourceStream for it, and return null when nothing is found.
 * GetColorFromHex accepts the #AARRGGBB text that ConvertToHex(Color) produces, and ToString and
 * ToByteArray reverse each other through UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Runtime.Serialization;




namespace CyraNia.SL.Utilities
{
	public class Helper
	{
		/// <summary>
		/// The licensed product the annotation (retain) functions require.
		/// </summary>
		public const string RetainProducts = "CyraNia.SL.Imaging.ImgAnnotations";

		/// <summary>
		/// Looks for a XAML file named after the control's runtime type: a TextBox with arguments
		/// "MyLib" and "Themes" reads "MyLib/Themes/TextBox.xaml". The file must parse to a
		/// ResourceDictionary, and its StyleKey entry becomes the control's Style. Any exception,
		/// from bad XAML to an entry that is not a Style, is swallowed and leaves the current style
		/// in place.
		/// </summary>
		public static void LoadStyle(string AssemblyName, string AssemblyDirectory, Control control, string StyleKey)
		{
			List<byte> buffer = new List<byte>();

			try
			{
				string OriginalValue = control.GetType().Name;
				StreamResourceInfo SRI = Application.GetResourceStream(new Uri(string.Format("{0}/{1}/{2}.xaml", AssemblyName, AssemblyDirectory, OriginalValue), UriKind.Relative));

				if (SRI != null)
				{
					int streamData;

					// Copies the stream one byte at a time until ReadByte returns -1 at end of
					// stream, so the whole file is held in memory before it is decoded as UTF-8.
					while ((streamData = SRI.Stream.ReadByte())>= 0)
						buffer.Add((byte)streamData);

					object ObjectFromXaml = System.Windows.Markup.XamlReader.Load(Encoding.UTF8.GetString(buffer.ToArray(), 0, buffer.Count));

					if (ObjectFromXaml != null && ObjectFromXaml is ResourceDictionary)
						control.Style = (Style)(((ResourceDictionary)ObjectFromXaml)[StyleKey]);
				}
			}
			catch { }

		}

		/// <summary>
		/// Returns null for a null or empty array and also when SetSource rejects the bytes, so
		/// callers need only a null check.
		/// </summary>
		public static BitmapImage ToBitmap(byte[] Image)
		{
			if (Image != null && Image.Length > 0)
			{
				MemoryStream ms;
				BitmapImage bmp;
				try
				{
					bmp = new BitmapImage();
					ms = new MemoryStream(Image);
					bmp.SetSource(ms);
					return bmp;
				}
				catch { }
				return null;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// GetCallingAssembly names the assembly whose code called this overload, so the lookup
		/// happens there and not in this library.
		/// </summary>
		public static BitmapImage GetResourceImage(string FolderName, string ImageName)
		{
			return GetResourceImage(System.Reflection.Assembly.GetCallingAssembly().FullName, FolderName, ImageName);
		}

		/// <summary>
		/// Builds the component path from the simple assembly name: for an assembly named MyLib,
		/// folder "Images" and "a.png" it asks for "MyLib;component/Images/a.png", and an empty
		/// folder gives "MyLib;component/a.png". A missing resource yields null, but bytes that are
		/// not an image make SetSource throw.
		/// </summary>
		public static BitmapImage GetResourceImage(string AssemblyFullName, string FolderName, string ImageName)
		{
			string s = string.Empty;
			if (FolderName != string.Empty)
				s = "/";

			AssemblyName AN = new AssemblyName(AssemblyFullName);
			StreamResourceInfo SRI = Application.GetResourceStream(new Uri(AN.Name + ";component/" + FolderName + s + ImageName, UriKind.Relative));

			if (SRI != null)
			{
				BitmapImage BI = new BitmapImage();
				BI.SetSource(SRI.Stream);
				return BI;
			}
			else
			{
				return null;
			}
		}

		public static byte[] GetResourceObject(string FolderName, string ResourceName)
		{
			return GetResourceObject(System.Reflection.Assembly.GetCallingAssembly().FullName, FolderName, ResourceName);
		}

		/// <summary>
		/// Follows the same path rules as GetResourceImage but returns the raw bytes. The array is
		/// sized from Stream.Length and filled by one Read call from position 0.
		/// </summary>
		public static byte[] GetResourceObject(string AssemblyFullName, string FolderName, string ResourceName)
		{
			string s = string.Empty;
			if (FolderName != string.Empty)
				s = "/";

			AssemblyName AN = new AssemblyName(AssemblyFullName);
			StreamResourceInfo SRI = Application.GetResourceStream(new Uri(AN.Name + ";component/" + FolderName + s + ResourceName, UriKind.Relative));
			byte[] rtn;
			if (SRI != null)
			{
				rtn = new byte[SRI.Stream.Length];
				SRI.Stream.Position = 0;
				SRI.Stream.Read(rtn, 0, (int)SRI.Stream.Length);
				return rtn;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Takes the Uri as given instead of building a component path, and otherwise reads the
		/// bytes the same way as GetResourceObject.
		/// </summary>
		public static byte[] GetContentObject(Uri ContentUri)
		{
			StreamResourceInfo SRI = Application.GetResourceStream(ContentUri);
			byte[] rtn;
			if (SRI != null)
			{
				rtn = new byte[SRI.Stream.Length];
				SRI.Stream.Position = 0;
				SRI.Stream.Read(rtn, 0, (int)SRI.Stream.Length);
				return rtn;
			}
			else
			{
				return null;
			}
		}

		public static SolidColorBrush GetSolidColorFromHex(string HexColor)
		{
			return new SolidColorBrush(GetColorFromHex(HexColor));
		}

		/// <summary>
		/// Expects eight hex digits in alpha, red, green, blue order, with or without a leading
		/// '#': "80FF0000" becomes "#80FF0000", giving A=128, R=255, G=0, B=0. Fewer digits make
		/// Substring throw, non-hex digits make Convert.ToByte throw, and anything past the eighth
		/// digit is ignored.
		/// </summary>
		public static Color GetColorFromHex(string HexColor)
		{
			if (!HexColor.StartsWith("#"))
				HexColor = "#" + HexColor ;
				
			return Color.FromArgb(Convert.ToByte(HexColor.Substring(1, 2), 16),
				Convert.ToByte(HexColor.Substring(3, 2), 16),
				Convert.ToByte(HexColor.Substring(5, 2), 16),
				Convert.ToByte(HexColor.Substring(7, 2), 16));
		}

		/// <summary>
		/// Produces the same #AARRGGBB text as ConvertToHex(Color), but as an instance method it
		/// needs a Helper object.
		/// </summary>
		public string SetColorToHex(Color color)
		{
			byte myByte;
			StringBuilder colorSb = new StringBuilder();
			colorSb.Append('#');
			myByte = color.A;
			colorSb.Append(myByte.ToString("X2"));
			myByte = color.R;
			colorSb.Append(myByte.ToString("X2"));
			myByte = color.G;
			colorSb.Append(myByte.ToString("X2"));
			myByte = color.B;
			colorSb.Append(myByte.ToString("X2"));
			return colorSb.ToString();
		}

		public static string ConvertToHex(byte ByteToConvert)
		{
			return ByteToConvert.ToString("X2");
		}

		public static string ConvertToHex(Color ColorToConvert)
		{
			byte myByte;
			StringBuilder colorSb = new StringBuilder(8);
			colorSb.Append('#');
			myByte = ColorToConvert.A;
			colorSb.Append(myByte.ToString("X2"));
			myByte = ColorToConvert.R;
			colorSb.Append(myByte.ToString("X2"));
			myByte = ColorToConvert.G;
			colorSb.Append(myByte.ToString("X2"));
			myByte = ColorToConvert.B;
			colorSb.Append(myByte.ToString("X2"));
			return colorSb.ToString();
		}

		/// <summary>
		/// Writes two uppercase digits per byte with no separator or '#', so {0x0A, 0xFF} gives
		/// "0AFF" and an empty array gives an empty string.
		/// </summary>
		public static string ConvertToHex(byte[] BytesToConvert)
		{
			StringBuilder colorSb = new StringBuilder(BytesToConvert.Length);
			for (int i = 0; i < BytesToConvert.Length; i++)
			{
				colorSb.Append(BytesToConvert[i].ToString("X2"));
			}
			return colorSb.ToString();
		}

		/// <summary>
		/// Decodes the bytes as UTF-8, the inverse of ToByteArray; a null array throws when Length
		/// is read.
		/// </summary>
		public static string ToString(byte[] ByteArray)
		{
			UTF8Encoding encode = new UTF8Encoding();
			return encode.GetString(ByteArray, 0, ByteArray.Length);
		}

		public static byte[] ToByteArray(string StringObject)
		{
			UTF8Encoding encode = new UTF8Encoding();
			return encode.GetBytes(StringObject);
		}

		private static bool? isInDesignMode;

		/// <summary>
		/// The backing field is set only to false here, and nothing else in the class assigns it,
		/// so the property reads false.
		/// </summary>
		public static bool IsInDesignMode
		{
			get
			{
				if (isInDesignMode == null)
					isInDesignMode = false;

				return (bool)isInDesignMode;
			}
		}

		/// <summary>
		/// Lists an enum's members through its public static fields, in the order reflection
		/// returns them. Each constant is unboxed straight to int, so only int-based enums succeed,
		/// and a byte- or long-based enum throws InvalidCastException.
		/// </summary>
		public static List<EnumerationItem> GetEnumerationNames(Type enumeration)
		{
			List<EnumerationItem> rtn = new List<EnumerationItem>();
			FieldInfo[] fields = enumeration.GetFields(BindingFlags.Static | BindingFlags.Public);
			EnumerationItem val = null;
			foreach (FieldInfo fi in fields)
			{
				val = new EnumerationItem();
				val.Name = fi.Name;
				val.Value = (int)fi.GetRawConstantValue();

				rtn.Add(val);
			}
			return rtn;
		}

		/// <summary>
		/// Replaces a fixed set of accented Latin letters with their base letters and keeps their
		/// case, so "Ñandú" becomes "Nandu". An accented letter that is not listed, such as 'ç',
		/// passes through unchanged.
		/// </summary>
		public static string RemoveDiacritics(string SearchInString)
		{
			string rtn = SearchInString;

			rtn = rtn.Replace("á", "a").Replace("Á", "A");
			rtn = rtn.Replace("à", "a").Replace("À", "A");
			rtn = rtn.Replace("â", "a").Replace("Â", "A");
			rtn = rtn.Replace("ä", "a").Replace("Ä", "A");
			rtn = rtn.Replace("ã", "a").Replace("Ã", "A");

			rtn = rtn.Replace("é", "e").Replace("É", "E");
			rtn = rtn.Replace("è", "e").Replace("È", "E");
			rtn = rtn.Replace("ê", "e").Replace("Ê", "E");

			rtn = rtn.Replace("í", "i").Replace("Í", "I");
			rtn = rtn.Replace("ì", "i").Replace("Ì", "I");
			rtn = rtn.Replace("î", "i").Replace("Î", "I");

			rtn = rtn.Replace("ó", "o").Replace("Ó", "O");
			rtn = rtn.Replace("ò", "o").Replace("Ò", "O");
			rtn = rtn.Replace("ô", "o").Replace("Ô", "O");
			rtn = rtn.Replace("ö", "o").Replace("Ö", "O");
			rtn = rtn.Replace("õ", "o").Replace("Õ", "O");

			rtn = rtn.Replace("ú", "u").Replace("Ú", "U");
			rtn = rtn.Replace("ù", "u").Replace("Ù", "U");
			rtn = rtn.Replace("û", "u").Replace("Û", "U");
			rtn = rtn.Replace("ü", "u").Replace("Ü", "U");

			rtn = rtn.Replace("ñ", "n").Replace("Ñ", "N");
			rtn = rtn.Replace("ś", "s").Replace("Ś", "S");
			rtn = rtn.Replace("ć", "c").Replace("Ć", "C");
			rtn = rtn.Replace("ī", "i").Replace("Ī", "I");
			rtn = rtn.Replace("ň", "n").Replace("Ň", "N");
			rtn = rtn.Replace("ł", "l").Replace("Ł", "L");
			return rtn;
		}

		public static string RemoveSpecialCharacters(string Value)
		{
			// The negated class keeps ASCII letters, digits, CR, LF, period, comma, double quote,
			// space, parentheses, angle brackets, underscore, slash and hyphen, and deletes every
			// other character. "Café #1" becomes "Caf 1", so accented letters are lost unless
			// RemoveDiacritics has run first.
			Regex rgx = new Regex("[^a-zA-Z0-9\n\r\\.,\" ()<>_/-]", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
			return rgx.Replace(Value, string.Empty);
		}

		/// <summary>
		/// Compares the culture's full Name against a fixed list of specific cultures, so a neutral
		/// culture such as "ar", or a region that is not listed, returns false.
		/// </summary>
		public static bool IsCultureRightToLeft(CultureInfo CurrentCulture)
		{
			string culture = CurrentCulture.Name;

			switch (culture)
			{
				case "ar-AE":
				case "ar-BH":
				case "ar-DZ":
				case "ar-EG":
				case "ar-IQ":
				case "ar-JO":
				case "ar-KW":
				case "ar-LB":
				case "ar-LY":
				case "ar-MA":
				case "ar-OM":
				case "ar-QA":
				case "ar-SA":
				case "ar-SY":
				case "ar-TN":
				case "ar-YE":

				case "dv-MV":
				case "fa-IR":
				case "he-IL":

				case "ps-AF":
				case "sd-PK":
				case "ug-CN":
				case "ur-PK":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Writes the object as DataContract XML into memory, rewinds the stream, and reads the
		/// bytes back as text using StreamReader's default encoding detection.
		/// </summary>
		public static string Serialize<T>(T data)
		{
			string returnValue;
			using (MemoryStream ms = new MemoryStream())
			{
				var serializer = new DataContractSerializer(typeof(T));
				serializer.WriteObject(ms, data);
				ms.Seek(0L, SeekOrigin.Begin);
				returnValue = new StreamReader(ms).ReadToEnd();
			}

			return returnValue;
		}

		/// <summary>
		/// Encodes the XML string as UTF-16 bytes before the serializer reads it. T must match the
		/// type the XML was written for, or ReadObject throws.
		/// </summary>
		public static T Deserialize<T>(string xml)
		{
			T returnValue;
			using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(xml)))
			{
				var serializer = new DataContractSerializer(typeof(T));
				returnValue = (T)serializer.ReadObject(ms);
			}

			return returnValue;
		}
	}
}
