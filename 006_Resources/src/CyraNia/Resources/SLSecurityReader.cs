/*
 * Encrypts or decrypts every readable, non-null public string property of an object in place,
 * using AES with a key derived from fixed inputs, and refuses construction unless the constructing
 * assembly's full name passes a comparison with this assembly's. EncryptObject and DecryptObject
 * each derive a key through GenerateKey and then walk the object's properties, passing each string
 * through EncryptString or DecryptString. Text is stored as Base64 ciphertext. A value only
 * round-trips if the input pairs used at construction 218/219 and 220/221 derive the same key.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Runtime.Remoting.Lifetime;

namespace CyraNia.Resources
{
	public class SLSecurityReader
	{
		public SLSecurityReader()
		{

            Assembly ScopeAssembly;
            // Any failure, including the failed check below, is rethrown as a plain Exception
            // whose message is g(215) followed by the inner message.
            try
            {
                ScopeAssembly = Assembly.GetCallingAssembly();
                if (!IsCalledAsClient(ScopeAssembly))
                {
                    throw new Exception(SLS.SLSTrooper.g(214));
                }
            }
            catch (Exception ex)
            {

                throw new Exception(SLS.SLSTrooper.g(215) + ex.Message);
            }
 
		}


        private bool IsCalledAsClient(System.Reflection.Assembly a)
        {
            try
            {
                string aname = a.FullName;
                string assname = System.Reflection.Assembly.GetCallingAssembly().FullName;
                // Each side takes 31 characters starting at the last occurrence of a marker. If
                // the marker is absent, LastIndexOf returns -1 and Substring throws, which the
                // catch turns into false.
                string parta = assname.Substring(assname.LastIndexOf(SLS.SLSTrooper.g(216)), 31);
                string partb = aname.Substring(aname.LastIndexOf(SLS.SLSTrooper.g(217)), 31);
                return parta.Equals(partb);
            }
            catch (Exception)
            {

                return false;
            }
        }
		public object EncryptObject(object obj)
		{

            System.Reflection.Assembly.GetCallingAssembly();
            byte[] key = this.GenerateKey(SLS.SLSTrooper.g(218), SLS.SLSTrooper.g(219));
			// GetProperties with no flags returns public instance and static properties; only
			// those typed String are changed.
			System.Type t = obj.GetType();
			System.Reflection.PropertyInfo[] objPropertyInfo = t.GetProperties();
			object objValue=null;
			foreach (System.Reflection.PropertyInfo myPropertyInfo in objPropertyInfo)
			{
				if(myPropertyInfo.PropertyType == typeof(String))
				{
					System.Reflection.PropertyInfo p = t.GetProperty(myPropertyInfo.Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
					try
					{
						objValue = p.GetValue(obj, null);    
					}
					catch (Exception)
					{						
						//ignore   
					}

					// Null strings are left as they are.
					if (objValue != null)
					{
						String strVal = (String)objValue;
						// The object is changed in place, and the same reference is returned.
						myPropertyInfo.SetValue(obj, EncryptString(key, strVal), null);

					}
				}
			}
			return obj;
		}

		public object DecryptObject(object obj)
		{            
            System.Reflection.Assembly.GetCallingAssembly();
            byte[] key = this.GenerateKey(SLS.SLSTrooper.g(220), SLS.SLSTrooper.g(221));
			// Mirrors EncryptObject, so each string property must hold Base64 ciphertext made with
			// the same key, or DecryptString throws.
			System.Type t = obj.GetType();
			System.Reflection.PropertyInfo[] objPropertyInfo = t.GetProperties();
			object objValue=null;
			foreach (System.Reflection.PropertyInfo myPropertyInfo in objPropertyInfo)
			{
				if(myPropertyInfo.PropertyType == typeof(String))
				{
					System.Reflection.PropertyInfo p = t.GetProperty(myPropertyInfo.Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
					try
					{
						objValue = p.GetValue(obj, null);    
					}
					catch (Exception)
					{						
						//ignore   
					}

					if (objValue != null)
					{
						String strVal = (String)objValue;
						myPropertyInfo.SetValue(obj, DecryptString(key, strVal), null);

					}
				}
			}
			return obj;
		}


		private byte [] GenerateKey(string password, string unique)
		{
			// Create Byte array of the salt string
			System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
			byte[] buff = encoder.GetBytes(unique);

			// This constructor uses 1000 iterations and needs a salt of at least 8 bytes. Taking
			// 16 bytes gives an AES-128 key.
			Rfc2898DeriveBytes tmp1 = new Rfc2898DeriveBytes(password, buff);    
			return tmp1.GetBytes(16);
		}

		// Encrypt a string into a Base64 string using a key (also used as IV)

		private String EncryptString(byte[] key, String clearText)
		{			           

            CryptoStream cs = null;
			AesManaged myRijndael = new AesManaged();		
			// Set key and IV
			myRijndael.Key = key;
			// AesManaged defaults to CBC with PKCS7 padding, so output is padded to whole 16-byte
			// blocks. For example, a 5-byte UTF-8 string becomes 16 bytes, which is 24 Base64
			// characters.
			myRijndael.IV = key;

			// Encrypt the string to an array of bytes.
			using(MemoryStream ms = new MemoryStream())
			{
				CryptoStream cs1 = new CryptoStream(ms, myRijndael.CreateEncryptor(), CryptoStreamMode.Write);
			
				cs = cs1;
                try
                {
                    byte[] buff = System.Text.Encoding.UTF8.GetBytes(clearText);
                    cs.Write(buff, 0, buff.Length);
                    // FlushFinalBlock writes the padded last block; without it the ciphertext
                    // would be cut short.
                    cs.FlushFinalBlock();
                    cs.Close();
                    // ToArray still works after the MemoryStream has been closed along with the
                    // CryptoStream.
                    return Convert.ToBase64String(ms.ToArray());
                }
                finally
                {
                    if (cs != null)
                        ((System.IDisposable)cs).Dispose();
                }

			}
		}


		// Decrypt a Base64 string into a string using a key (also used as IV)
		private String DecryptString(byte[] key, String encrypted)
		{
			// Create a new AES object.
			AesManaged myRijndael = new AesManaged();		
			// Set key and IV
			byte[] buff = Convert.FromBase64String(encrypted);
			// Bad Base64 throws a FormatException, and a wrong key or corrupt data throws a
			// CryptographicException when padding is checked.
			myRijndael.Key = key; 
			myRijndael.IV = key;


			using(MemoryStream newStream = new MemoryStream())
			{
				using(CryptoStream objStream = new CryptoStream(newStream, myRijndael.CreateDecryptor(), CryptoStreamMode.Write))
				{
					objStream.Write(buff, 0, buff.Length);
					objStream.Flush();
					// Close finishes the final block and strips the padding before the bytes are
					// read back.
					objStream.Close();
					byte[]b = newStream.ToArray();

					// Specify a UTF8 encoding
					//and return the string
					return System.Text.Encoding.UTF8.GetString(b, 0, b.Length);

				}
			}
		}
    }
}
