/*
 * Encrypt turns UTF-16 text into AES ciphertext returned as Base64, and Decrypt reverses those
 * steps. Both derive the key and IV the same way from the password and a fixed byte array, so text
 * decrypts only with the password used to encrypt it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class EncryptionHelper {
	
	public static string Encrypt(string clearText, string encryptionKey="ENCRYPTION_KEY_PLACEHOLDER") {
		
		var iv = new byte[]
	    {
	        0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d
	    };

	    // The array is passed as the PBKDF2 salt. The 32-byte key and then the 16-byte IV are read
	    // in turn from one derivation stream, so swapping the two calls changes both values.
	    var pdb = new Rfc2898DeriveBytes(encryptionKey, iv);
	    var clearBytes = Encoding.Unicode.GetBytes(clearText);

	    using (var encryptor = Aes.Create())
	    {
	       
	        encryptor.Key = pdb.GetBytes(32);
	        encryptor.IV = pdb.GetBytes(16);
	        
	        using (var ms = new MemoryStream())
	        {
	            using (var cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
	            {
	                cs.Write(clearBytes, 0, clearBytes.Length);
	                // Closing flushes the final padded block before ms.ToArray reads the result.
	                cs.Close();
	            }
	            clearText = Convert.ToBase64String(ms.ToArray());
	        }
	    }
	    return clearText;
	}
	
	public static string Decrypt(string cipherText, string encryptionKey="ENCRYPTION_KEY_PLACEHOLDER") {
		
		var iv = new byte[]
	    {
	        0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d
	    };
	    // Base64 text never contains spaces, so each space is read back as '+' before decoding.
	    cipherText = cipherText.Replace(" ", "+");
	    var cipherBytes = Convert.FromBase64String(cipherText);

	    var pdb = new Rfc2898DeriveBytes(encryptionKey, iv);

	    using (Aes encryptor = Aes.Create())
	    {

	        encryptor.Key = pdb.GetBytes(32);
	        encryptor.IV = pdb.GetBytes(16);

		    using (var ms = new MemoryStream())
		    {
		        using (var cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
		        {
		            cs.Write(cipherBytes, 0, cipherBytes.Length);
		            cs.Close();
		        }
		        cipherText = Encoding.Unicode.GetString(ms.ToArray());
		    }
	    }
	    return cipherText;
	}
}
