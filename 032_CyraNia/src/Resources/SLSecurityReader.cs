/*
 * Encrypts and decrypts, in place, every public string property of an object with AES, and reads
 * such objects from DataContract XML. The constructor first checks the caller through VerifyLayer
 * and throws if that fails. EncryptObject and DecryptObject each derive the key with Password,
 * then run every string property through EncryptString or DecryptString.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;


namespace CyraNia.Environment
{
    /// <summary>
    /// HINT: This copy is for Silverlight
    /// </summary>
    public class SLSecurityReader
    {
        #region Constructors

        /// <summary>
        /// Method to encrypt/decrypt an object without parameters
        /// </summary>
        public SLSecurityReader()
        {
            Assembly callingAsm = null;
            // The exception thrown inside the try is also caught by the catch below, so a failed
            // check surfaces as the assembly error text followed by the security error text.
            try
            {
                var _callingAsm = Assembly.GetCallingAssembly();
                callingAsm = _callingAsm;
                if (!VerifyLayer(callingAsm))
                    throw new Exception(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_SecErrorNeedTranslate") /*Server security error!*/);
            }
            catch (Exception ex)
            {
                throw new Exception(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_secAssErrorNeedTranslate") + ex.Message/*Application security assembly error: */);
            }
        }
        /// <summary>
        /// Check if server assembly is same as calling assembly
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        bool VerifyLayer(Assembly asm)
        {
            // Compares the 31 characters that start at the last occurrence of the looked-up search
            // text in two assembly full names: the one passed in, and the assembly of the method
            // calling VerifyLayer, which is this class's constructor. If the text is missing
            // (index -1) or fewer than 31 characters follow it, Substring throws and the catch
            // returns false.
            try
            {
                string _serverAssemblyName = asm.FullName;
                string _callingAssemblyName = Assembly.GetCallingAssembly().FullName;
                int x = _callingAssemblyName.LastIndexOf(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_Ver_Layer_SearchText_NoNeedTranslate") /*Version=*/);
                int y = _serverAssemblyName.LastIndexOf(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_Ver_Layer_SearchText_NoNeedTranslate") /*Version=*/);
                string orginalAssemblyBase = _callingAssemblyName.Substring(x, 31);
                string assemblyBase = _serverAssemblyName.Substring(y, 31);

                return orginalAssemblyBase.Equals(assemblyBase);
            }
            catch {
                return false; 
            }
        }
        #endregion

        #region Silverlight special methodes

        /// <summary>
        /// Using <b>AesManaged</b>, an encryption algorithm for symmetrical encryption. 
        /// (system.Security.Cryptography.AesManaged)
        /// <para>encrypts an object</para>
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>Encrypted Object</returns>
        public object EncryptObject(object obj)
        {
            var callerStack = Assembly.GetCallingAssembly();

            //Make Key and IV from passphrase and salt
            byte[] pass = Password(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_RfcPass_NoNeedTranslate"), Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_RfcSalt_NoNeedTranslate"));
            Type objType = obj.GetType();
            PropertyInfo[] pi = objType.GetProperties();
            object propValue = null;
            // Only properties whose declared type is exactly string are touched; lists, dates,
            // numbers and flags keep their values. A null value stays null, and each other value
            // is replaced on the same object by its Base64 ciphertext.
            foreach (PropertyInfo p in pi)
            {
                if (p.PropertyType == typeof(System.String))
                {
                    PropertyInfo pinfo = objType.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                    try
                    {
                        propValue = pinfo.GetValue(obj, null);
                    }
                    catch (Exception) { }
                    if (propValue != null)
                    {
                        string moo = (string)propValue;
                        // SetValue is outside the try, so a string property without a public
                        // setter makes the whole call throw.
                        p.SetValue(obj, EncryptString(pass, moo), null);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Using <b>AesManaged</b>, an encryption algorithm for symmetrical encryption. 
        /// (system.Security.Cryptography.AesManaged)
        /// <para>decrypts an object</para>
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>Decrypted Object</returns>
        public object DecryptObject(object obj)
        {
            var callerStack = Assembly.GetCallingAssembly();

            byte[] pass = Password(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_RfcPass_NoNeedTranslate"), Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_RfcSalt_NoNeedTranslate"));
            Type objType = obj.GetType();
            PropertyInfo[] pi = objType.GetProperties();
            object propValue = null;
            foreach (PropertyInfo p in pi)
            {
                if (p.PropertyType == typeof(System.String))
                {
                    PropertyInfo pinfo = objType.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                    try
                    {
                        propValue = pinfo.GetValue(obj, null);
                    }
                    catch (Exception) { }
                    if (propValue != null)
                    {
                        string moo = (string)propValue;
                        // Each non-null string must be Base64 text made by EncryptString with the
                        // same key, or DecryptString throws and the object is left partly
                        // decrypted.
                        p.SetValue(obj, DecryptString(pass, moo), null);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Derive a new inital from of the given key.
        /// </summary>
        /// <param name="passphrase"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        byte[] Password(string passphrase, string salt)
        {
            // Runs the passphrase and the salt's UTF-8 bytes through Rfc2898DeriveBytes with its
            // default iteration count and takes 16 bytes, the size of an AES-128 key and of one
            // AES block, so one array serves as both key and IV.
            var UTF8 = new System.Text.UTF8Encoding();
            var keyG = UTF8.GetBytes(salt);
            Rfc2898DeriveBytes drvPass = new Rfc2898DeriveBytes(passphrase,keyG);
            return drvPass.GetBytes(16);
        }


        /// <summary>
        /// Encrypt a string
        /// </summary>
        /// <param name="storedKey"></param>
        /// <param name="plainText"></param>
        /// <returns></returns>
        String EncryptString(byte[] storedKey, String plainText)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // AesManaged defaults to CBC with PKCS7 padding; for example a 5-byte string pads
                // to one 16-byte block, giving 24 Base64 characters.
                using (CryptoStream CS = new CryptoStream(memoryStream, new AesManaged().CreateEncryptor(storedKey, storedKey), CryptoStreamMode.Write))
                {
                    byte[] miniData = UTF8Encoding.UTF8.GetBytes(plainText);
                    CS.Write(miniData, 0, miniData.Length);
                    // FlushFinalBlock writes the padded last block; ToArray still works after
                    // Close because a MemoryStream keeps its data once closed.
                    CS.FlushFinalBlock();
                    CS.Close();
                    return Convert.ToBase64String(memoryStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypt a string
        /// </summary>
        /// <param name="storedKey"></param>
        /// <param name="cipherText"></param>
        /// <returns></returns>
        String DecryptString(byte[] storedKey, String cipherText)
        {
            var AESfromBase64 = new System.Security.Cryptography.AesManaged();
            // IVCrypt holds the whole decoded ciphertext; text that is not valid Base64 throws
            // FormatException here.
            var IVCrypt = Convert.FromBase64String(cipherText);
            AESfromBase64.Key = storedKey;
            AESfromBase64.IV = storedKey;
            using (var memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, AESfromBase64.CreateDecryptor(), CryptoStreamMode.Write))
                {
                  cryptoStream.Write(IVCrypt, 0, IVCrypt.Length);
                  cryptoStream.Flush();
                  // Close writes out the final block and strips the padding, so ToArray must come
                  // after it; a wrong key or altered ciphertext usually makes this step throw a
                  // CryptographicException.
                  cryptoStream.Close();
                  byte[] data = memoryStream.ToArray();
                  return UTF8Encoding.UTF8.GetString(data, 0, data.Length);
                }
            }                    
        }

        /// <summary>
        /// Reads an object from its DataContract XML text (the licence values the licence
        /// connection sends); its strings stay as sent, for DecryptObject.
        /// </summary>
        /// <param name="xml">Serialized object</param>
        /// <returns>Object read</returns>
        public T DeserializeObject<T>(string xml)
        {
            // DataContractSerializer fills only members marked DataMember, so for ClientSecurity
            // only CPUKeyCode, LicensedProducts, Company, EMail and RegDate come from the XML.
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
        }

        #endregion
    }
}
