/*
 * Turns strings into Base64 DES ciphertext and back, and makes MD5 hex digests. For the DES key it
 * uses the first 8 characters of the given key string, and the shared Keys array as the IV. The
 * encrypt and decrypt methods swallow every exception and return their input unchanged, so a
 * caller cannot tell from the return type whether the transformation happened. The two MD5 helpers
 * give a full 32-character lowercase digest and a 16-character uppercase slice.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
public class StringEncryption
{
    /// <summary>
    /// Used as the IV by both EncryptDES and DecryptDES. Text encrypted with one value can only be
    /// decrypted with the same value.
    /// </summary>
    private static byte[] Keys = new byte[]
	{
		0,
		0,
		0,
		0,
		0,
		0,
		0,
		0
	};
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            // Substring throws when the key is shorter than 8 characters. Non-ASCII characters
            // produce more than 8 UTF-8 bytes, which DES rejects. Either way the catch below
            // returns the input unencrypted.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = StringEncryption.Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block. Without it, the output would stop
            // short of the final block.
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            return Convert.ToBase64String(memoryStream.ToArray());
        }
        catch
        {
            // On failure the plaintext itself is returned as if it were the ciphertext.
            return encryptString;
        }
    }
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            byte[] rgbIV = StringEncryption.Keys;
            // Input that is not valid Base64 throws a FormatException here, and the input comes
            // back unchanged from the catch below.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }
        catch
        {
            // A wrong key or IV usually fails the padding check and lands here, returning the
            // ciphertext unchanged.
            return decryptString;
        }
    }
    public static string GetMD5_32(string s, string _input_charset)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        // The charset name goes to Encoding.GetEncoding. An unknown name throws, and this method
        // does not catch it.
        byte[] array = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(s));
        StringBuilder stringBuilder = new StringBuilder(32);
        for (int i = 0; i < array.Length; i++)
        {
            // The PadLeft keeps bytes below 16 at two digits, so 0x0a becomes "0a". The 16 hash
            // bytes give 32 lowercase hex characters.
            stringBuilder.Append(array[i].ToString("x").PadLeft(2, '0'));
        }
        return stringBuilder.ToString();
    }
    public static string GetMd5_16(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // Takes the 8 hash bytes at offsets 4 to 11 as dash-separated uppercase hex pairs.
        // Encoding.Default depends on the platform, so the same string can hash differently across
        // systems.
        string text = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(ConvertString)), 4, 8);
        // Removing the dashes leaves 16 uppercase hex characters.
        text = text.Replace("-", string.Empty);
        return text;
    }
}
