/*
 * Loads a license from an encrypted file or string into static fields that every member reads and
 * writes. It decrypts with RijndaelCipher, splits the text on '^', and strips a fixed-length
 * prefix from each field. It also builds a machine signature as an MD5 hex digest of hardware
 * strings read through WMI. WriteStore writes and then reloads through LoadFromText. SaveStore and
 * ReadStore rebuild license text from the current fields. HasStoreChanged triggers a fresh
 * Initialize when the file differs from what was last loaded.
 */
using System;
using System.Text;
using System.IO;
using System.Management;
using System.Security.Cryptography;

internal sealed class LicenseManager
{
    /// <summary>
    /// Computed once; Initialize recomputes it only while it is empty.
    /// </summary>
    internal static string MachineSignature = string.Empty;
    internal static bool IsLoaded = false;
    internal static string StoredContent = string.Empty;
    internal static Array FeatureList = null;
    internal static string LicenseeName = string.Empty;
    internal static string LicenseId = string.Empty;
    internal static string CompanyName = string.Empty;
    /// <summary>
    /// A non-empty value marks a license as loaded, and both Initialize and LoadFromText return
    /// early on it; WriteStore and HasStoreChanged clear it to force a reload.
    /// </summary>
    internal static string ActivationKey = string.Empty;
    internal static System.DateTime IssuedOn = System.DateTime.MinValue;
    internal static System.DateTime ExpiresOn = System.DateTime.MinValue;
    internal static int SeatCount = 1;
    /// <summary>
    /// Default value, kept until a license is parsed.
    /// </summary>
    internal static string ProductVersion = "http://www.welsarel.example";
    /// <summary>
    /// Stays true until a license is parsed, after which it is true only when the feature list is
    /// the single entry "*".
    /// </summary>
    internal static bool HasAllFeatures = true;
    internal static bool LocalStoreExists = false;

    internal static void Initialize() {

      // Joins three WMI-derived strings with separator strings from StringLookup before hashing,
      // so any change in those hardware values changes the signature.
      if (string.IsNullOrEmpty(MachineSignature)) {
        MachineSignature = ComputeMd5Hex(StringLookup.dx(558313076) + GetDiskSerial() + StringLookup.dx(558313082) + GetNetworkFingerprint() + StringLookup.dx(558313066) + GetBiosFingerprint());
      }

      // Returns before any file access once a key is loaded, although the signature above is still
      // computed first.
      if (!string.IsNullOrEmpty(ActivationKey)) {
        return;
      }

      string passPhrase = "PASSPHRASE_PLACEHOLDER";
      string saltValue = "SALT_PLACEHOLDER";

      string[] candidatePaths = { Environment.SystemDirectory + @"\license.guard.bin"
                        , AppDomain.CurrentDomain.BaseDirectory + @"\license.guard"
                        , AppDomain.CurrentDomain.BaseDirectory + @"\license.bin" };

      string licensePath = string.Empty;

      // The loop does not break, so the last existing path wins; if both the system-directory file
      // and license.bin exist, license.bin is read.
      foreach (string candidatePath in candidatePaths) {
        if (File.Exists(candidatePath)) {
          licensePath = candidatePath;
        }
      }

      // When no candidate exists licensePath stays empty, File.Exists returns false for it, and
      // nothing is loaded.
      if (File.Exists(licensePath)) {
        string licenseText = File.ReadAllText(licensePath);

        RijndaelCipher cipher = new RijndaelCipher(passPhrase, saltValue);

        // Keeps the raw encrypted text so that HasStoreChanged can compare it with the file later.
        StoredContent = licenseText;
        licenseText = cipher.DecryptText(licenseText);
        // The "|<~>|" markers are removed before splitting, so they never reach the fields.
        string plainText = licenseText.Replace("|<~>|", string.Empty);
        Array parts = plainText.Split('^');

        // Each field drops a fixed-length label; a 12-character part 0 with a prefix of 9 yields
        // its last 3 characters, and a shorter part makes Substring throw.
        string featureText = parts.GetValue(0).ToString().Substring(9, parts.GetValue(0).ToString().Length - 9);
        // Features are separated by '-'.
        FeatureList = featureText.Split('-');

        // Receives the same string that featureText was built from.
        LicenseId = parts.GetValue(0).ToString().Substring(9, parts.GetValue(0).ToString().Length - 9);
        LicenseeName = parts.GetValue(1).ToString().Substring(8, parts.GetValue(1).ToString().Length - 8);
        CompanyName = parts.GetValue(2).ToString().Substring(6, parts.GetValue(2).ToString().Length - 6);
        ActivationKey = parts.GetValue(3).ToString().Substring(4, parts.GetValue(3).ToString().Length - 4);
        // Convert.ToDateTime parses with the current culture.
        IssuedOn = Convert.ToDateTime(parts.GetValue(4).ToString().Substring(13, parts.GetValue(4).ToString().Length - 13));
        ExpiresOn = Convert.ToDateTime(parts.GetValue(5).ToString().Substring(11, parts.GetValue(5).ToString().Length - 11));
        ProductVersion = parts.GetValue(6).ToString().Substring(11, parts.GetValue(6).ToString().Length - 11);

        string localStorePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\GKovacs\licenses.bin";
        LocalStoreExists = File.Exists(localStorePath);

        // Part 7 must parse as an integer after its 15-character prefix, or a FormatException
        // stops the load before IsLoaded is set.
        SeatCount = Convert.ToInt32(parts.GetValue(7).ToString().Substring(15, parts.GetValue(7).ToString().Length - 15));
        IsLoaded = true;

        if ((FeatureList.Length == 1) && (FeatureList.GetValue(0).ToString() == "*")) {
          HasAllFeatures = true;
        } else {
          HasAllFeatures = false;
        }
      }

      // Re-saves the license through SaveStore, which writes the store file and reloads the fields
      // from it.
      if (LocalStoreExists) {
        SaveStore(false);
      }
    }

    /// <summary>
    /// Parses Base64 ciphertext exactly as Initialize does after reading its file, but without a
    /// file search and without the final SaveStore.
    /// </summary>
    internal static void LoadFromText(string licenseText) {

      if (!string.IsNullOrEmpty(ActivationKey)) {
        return;
      }
      string passPhrase = "PASSPHRASE_PLACEHOLDER";
      string saltValue = "SALT_PLACEHOLDER";

      RijndaelCipher cipher = new RijndaelCipher(passPhrase, saltValue);

      StoredContent = licenseText;
      // DecryptText expects Base64 and throws on anything else.
      licenseText = cipher.DecryptText(licenseText);
      string plainText = licenseText.Replace("|<~>|", string.Empty);
      Array parts = plainText.Split('^');
      string featureText = parts.GetValue(0).ToString().Substring(9, parts.GetValue(0).ToString().Length - 9);
      FeatureList = featureText.Split('-');
      LicenseId = parts.GetValue(0).ToString().Substring(9, parts.GetValue(0).ToString().Length - 9);
      LicenseeName = parts.GetValue(1).ToString().Substring(8, parts.GetValue(1).ToString().Length - 8);
      CompanyName = parts.GetValue(2).ToString().Substring(6, parts.GetValue(2).ToString().Length - 6);
      ActivationKey = parts.GetValue(3).ToString().Substring(4, parts.GetValue(3).ToString().Length - 4);
      IssuedOn = Convert.ToDateTime(parts.GetValue(4).ToString().Substring(13, parts.GetValue(4).ToString().Length - 13));
      ExpiresOn = Convert.ToDateTime(parts.GetValue(5).ToString().Substring(11, parts.GetValue(5).ToString().Length - 11));
      ProductVersion = parts.GetValue(6).ToString().Substring(11, parts.GetValue(6).ToString().Length - 11);

      string localStorePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\GKovacs\licenses.bin";
      LocalStoreExists = File.Exists(localStorePath);

      SeatCount = Convert.ToInt32(parts.GetValue(7).ToString().Substring(15, parts.GetValue(7).ToString().Length - 15));
      IsLoaded = true;

      if ((FeatureList.Length == 1) && (FeatureList.GetValue(0).ToString() == "*")) {
        HasAllFeatures = true;
      } else {
        HasAllFeatures = false;
      }
    }

    /// <summary>
    /// Writes the text, optionally encrypted, to a read-only hidden file in the system directory
    /// and then reloads the fields from what was written.
    /// </summary>
    internal static void WriteStore(string licenseText, bool encrypt) {
      try {
        string passPhrase = "PASSPHRASE_PLACEHOLDER";
        string saltValue = "SALT_PLACEHOLDER";
        string storePath = Environment.SystemDirectory + @"\licenses.guard.bin";
        RijndaelCipher cipher = new RijndaelCipher(passPhrase, saltValue);
        string content = string.Empty;

        if (encrypt) {
          content = cipher.EncryptText(licenseText);
        } else {
          content = licenseText;
        }

        // A previous write left the file read-only, and WriteAllText would fail on it, so the
        // attributes are reset first.
        if (File.Exists(storePath + ".bin")) {
          File.SetAttributes(storePath + ".bin", FileAttributes.Normal);
        }
        // The file written is storePath with ".bin" appended.
        File.WriteAllText(storePath + ".bin", content);

        if (File.Exists(storePath + ".bin")) {
          File.SetAttributes(storePath + ".bin", FileAttributes.ReadOnly | FileAttributes.Hidden);
        }

        // Clearing the key is required because LoadFromText returns early while it is set.
        ActivationKey = string.Empty;
        ExpiresOn = System.DateTime.MinValue;

        // LoadFromText decrypts its input, so with encrypt false the caller must pass text that is
        // already encrypted.
        LoadFromText(content);
      }
      catch (Exception ex) {
        // Any failure is printed to the console and replaced by a new Exception with no message,
        // so callers learn only that the write failed.
        Console.WriteLine("Could not encrypt and write the license file.");
        Console.WriteLine("Reason:");
        Console.WriteLine("|<~>|" + ex.Message);
        throw (new Exception());
      }
    }

    /// <summary>
    /// Uses the same last-wins file search as Initialize and returns true only after re-running
    /// Initialize because the file content differs from StoredContent; it returns false when no
    /// file exists or nothing changed.
    /// </summary>
    internal static bool HasStoreChanged() {
      string[] candidatePaths = { Environment.SystemDirectory + @"\license.guard.bin"
                      , AppDomain.CurrentDomain.BaseDirectory + @"\license.guard"
                      , AppDomain.CurrentDomain.BaseDirectory + @"\license.bin" };

      string licensePath = string.Empty;

      foreach (string candidatePath in candidatePaths) {
        if (File.Exists(candidatePath)) {
          licensePath = candidatePath;
        }
      }

      if (File.Exists(licensePath)) {
        string currentContent = File.ReadAllText(licensePath);
        if (StoredContent != currentContent) {
          // Null also passes Initialize's IsNullOrEmpty check, so the reload is not skipped.
          ActivationKey = null;
          Initialize();
          return true;
        }
      }


      return false;
    }

    /// <summary>
    /// Serializes the current fields as "&gt;&gt;"-prefixed, '^'-terminated parts joined by
    /// "|&lt;~&gt;|", then encrypts and writes them through WriteStore.
    /// </summary>
    internal static void SaveStore(bool createMarker) {

        String vendorUrl = @"http://www.solletra.example";

        String licenseePart = ">>" + LicenseeName + "^";
        String companyPart = ">>" + CompanyName + "^";
        String keyPart = ">>" + ActivationKey + "^";
        String issuedPart = ">>" + IssuedOn.ToString() + "^";
        String expiresPart = ">>" + ExpiresOn.ToString() + "^";
        String versionPart = ">>" + ProductVersion + "^";
        String seatPart = ">>" + SeatCount.ToString();

        String licenseText = vendorUrl + "|<~>|" + licenseePart + "|<~>|" + companyPart + "|<~>|" + keyPart + "|<~>|" + issuedPart + "|<~>|" + expiresPart + "|<~>|" + versionPart + "|<~>|" + seatPart;

        WriteStore(licenseText, true);
        // Only the marker step is guarded; a failure inside WriteStore still propagates.
        try {
            if (createMarker) {
              String markerFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\guck";

              if (!System.IO.Directory.Exists(markerFolder)) {
                System.IO.Directory.CreateDirectory(markerFolder);
              }

              // Creates the marker folder and an empty file in the user's application data when
              // asked.
              System.IO.File.CreateText((markerFolder + @"\licenses.bin"));
            }
        }
        catch { }

    }

    /// <summary>
    /// Builds the same text as SaveStore and returns it as Base64 ciphertext without writing any
    /// file, or an empty string if encryption throws.
    /// </summary>
    internal static string ReadStore()
    {
      string vendorUrl = @"http://www.solletra.example";

      string licenseePart = ">>" + LicenseeName + "^";
        String companyPart = ">>" + CompanyName + "^";
        String keyPart = ">>" + ActivationKey + "^";
        String issuedPart = ">>" + IssuedOn.ToString() + "^";
        String expiresPart = ">>" + ExpiresOn.ToString() + "^";
        String versionPart = ">>" + ProductVersion + "^";
        String seatPart = ">>" + SeatCount.ToString();

        String licenseText = vendorUrl + "|<~>|" + licenseePart + "|<~>|" + companyPart + "|<~>|" + keyPart + "|<~>|" + issuedPart + "|<~>|" + expiresPart + "|<~>|" + versionPart + "|<~>|" + seatPart;

        try
        {
            String passPhrase = "PASSPHRASE_PLACEHOLDER";
            String saltValue = "SALT_PLACEHOLDER";

            RijndaelCipher cipher = new RijndaelCipher(passPhrase, saltValue);

            string encrypted = cipher.EncryptText(licenseText);
            return encrypted;
        }
        catch { }

        return string.Empty;

    }

    internal static string ComputeMd5Hex(string text)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        // ASCII encoding turns every non-ASCII character into '?', so inputs that differ only in
        // such characters hash alike.
        byte[] textBytes = encoding.GetBytes(text);
        return ToHexString (md5.ComputeHash(textBytes));
    }

    /// <summary>
    /// Produces uppercase hex with a '-' after every second byte except the last; {0x1F, 0xA0,
    /// 0x03} becomes "1FA0-03", and a 16-byte MD5 digest gives 8 groups of 4 characters joined by 7
    /// dashes.
    /// </summary>
    internal static string ToHexString(byte[] bytes)
    {
        string result = string.Empty;

        for (int i = 0; i < bytes.Length; i++)
        {
            byte current = bytes[i];
            int value = current;
            int lowNibble = (value & 0x0f);
            int highNibble = (value >> 4) & 0x0f;

            if (highNibble > 9)
            {
              // Adding 65, the code for 'A', maps nibbles 10 to 15 onto 'A' to 'F'.
              result += ((char)((highNibble - 10) + 65)).ToString();
            }
            else
            {
              result += highNibble.ToString();
            }

            if (lowNibble > 9)
            {
              result += ((char)((lowNibble - 10) + 65)).ToString();
            }
            else
            {
              result += lowNibble.ToString();
            }

            // Checks (i + 1) so that the dash falls after odd indexes and is never placed after
            // the final byte.
            if ((i + 1 != bytes.Length) && ((i + 1) % 2 == 0))
            {
                result += "-";
            }
        }

        return result;
    }


    /// <summary>
    /// Returns the named property of the first instance whose filter property reads "True"; if
    /// reading the value throws, the next instance is tried, and the result is empty when none
    /// matches.
    /// </summary>
    private static string GetFilteredWmiValue(string className, string propertyName, string filterProperty)
    {
        string value = string.Empty;

        ManagementClass managementClass = new ManagementClass(className);
        ManagementObjectCollection instances = managementClass.GetInstances();
        foreach (ManagementObject instance in instances)
        {
            if (((instance[filterProperty].ToString() == "True") && (value == string.Empty)))
            {
                try
                {
                    value = instance[propertyName].ToString();
                    break;
                }
                catch { }
            }
        }

        return value;
    }

    /// <summary>
    /// Returns the property from the first instance that reads without throwing, for example when
    /// the value is null, or an empty string when there are no instances.
    /// </summary>
    private static string GetWmiValue(string className, string propertyName)
    {
        string value = string.Empty;

        ManagementClass managementClass = new ManagementClass(className);
        ManagementObjectCollection instances = managementClass.GetInstances();
        foreach (ManagementObject instance in instances)
        {
            if (value == string.Empty)
            {
                try
                {
                    value = instance[propertyName].ToString();
                    break;
                }
                catch { }
            }
        }

        return value;
    }

    /// <summary>
    /// Uses Win32_Processor UniqueId and falls back to Name; if both are empty, it uses
    /// ProcessorID, or Manufacturer when that is empty too, with MaxClockSpeed appended.
    /// </summary>
    internal static string GetDiskSerial()
    {
        string value = GetWmiValue("Win32_Processor", "UniqueId");

        if (string.IsNullOrEmpty(value))
        {
            value = GetWmiValue("Win32_Processor", "Name");

            if (string.IsNullOrEmpty(value))
            {
                value = GetWmiValue("Win32_Processor", "ProcessorID");

                if (string.IsNullOrEmpty(value))
                {
                    value = GetWmiValue("Win32_Processor", "Manufacturer");
                }
                value += GetWmiValue("Win32_Processor", "MaxClockSpeed");
            }
        }

        return value;
    }

    internal static string GetNetworkFingerprint()
    {
        // Six Win32_BIOS properties are concatenated with no separators, and an unreadable one
        // contributes an empty string.
        String fingerprint = GetWmiValue("Win32_BIOS", "Manufacturer")
                    + GetWmiValue("Win32_BIOS", "SMBIOSBIOSVersion")
                    + GetWmiValue("Win32_BIOS", "IdentificationCode")
                    + GetWmiValue("Win32_BIOS", "SerialNumber")
                    + GetWmiValue("Win32_BIOS", "ReleaseDate")
                    + GetWmiValue("Win32_BIOS", "Version");

        return fingerprint;
    }

    internal static string GetProcessorId()
    {
        return GetWmiValue(StringLookup.dx(558312900), StringLookup.dx(558312882))
               + GetWmiValue(StringLookup.dx(558312900), "Manufacturer")
               + GetWmiValue(StringLookup.dx(558312900), StringLookup.dx(558312870))
               + GetWmiValue(StringLookup.dx(558312900), StringLookup.dx(558312854));
    }

    /// <summary>
    /// Forms the last component of the machine signature from four properties of one WMI class.
    /// </summary>
    internal static string GetBiosFingerprint()
    {
        return GetWmiValue(StringLookup.dx(558312833), StringLookup.dx(558312882))
               + GetWmiValue(StringLookup.dx(558312833), "Manufacturer")
               + GetWmiValue(StringLookup.dx(558312833), "ProcessorID")
               + GetWmiValue(StringLookup.dx(558312833), "SerialNumber");
    }

    internal static string GetVolumeSerial()
    {
        return GetWmiValue(StringLookup.dx(558312831), StringLookup.dx(558312787)) + GetWmiValue(StringLookup.dx(558312831), "ProcessorID");
    }

    internal static string GetDiskModel()
    {
        // Reads a property only from an instance whose filter property is true.
        return GetFilteredWmiValue(StringLookup.dx(558312783), StringLookup.dx(558312727), StringLookup.dx(558312710));
    }

}
