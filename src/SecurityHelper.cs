/*
 * Encrypts strings with DES and provides two hash helpers. Encrypt and Decrypt use the same key
 * rule and a fixed IV, so text round-trips only with the same key; ciphertext is carried as
 * Base64.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class SecurityHelper
{
    private static byte[] RgbIV = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    public static string Encrypt(string EncryptString, string EncryptKey)
    {
        // The key is padded with spaces to 8 characters and cut to its first 8, so "abc" gets five
        // trailing spaces, and longer keys that share their first 8 characters behave the same.
        EncryptKey = EncryptKey.PadRight(8, ' ');
        byte[] RgbKey = Encoding.UTF8.GetBytes(EncryptKey.Substring(0, 8));
        byte[] InputByteArray = Encoding.UTF8.GetBytes(EncryptString);
        DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateEncryptor(RgbKey, RgbIV), CryptoStreamMode.Write);
        cStream.Write(InputByteArray, 0, InputByteArray.Length);
        cStream.FlushFinalBlock();
        return Convert.ToBase64String(mStream.ToArray());
    }

    public static string Decrypt(string DecryptString, string DecryptKey)
    {
        try
        {
            DecryptKey = DecryptKey.PadRight(8, ' ');
            byte[] RgbKey = Encoding.UTF8.GetBytes(DecryptKey.Substring(0, 8));
            byte[] InputByteArray = Convert.FromBase64String(DecryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(RgbKey, RgbIV), CryptoStreamMode.Write);
            cStream.Write(InputByteArray, 0, InputByteArray.Length);
            cStream.FlushFinalBlock();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            // Any failure, such as invalid Base64 or a wrong key, returns the input unchanged, so
            // the result alone does not show whether decryption worked.
            return DecryptString;
        }
    }

    public static string SHA256(string InputValue)
    {
        // Hashes the UTF-16 bytes, not UTF-8, and returns Base64.
        byte[] ValueByteArray = new UnicodeEncoding().GetBytes(InputValue);
        byte[] ShaValueByteArray = new SHA256Managed().ComputeHash(ValueByteArray);
        return Convert.ToBase64String(ShaValueByteArray);
    }

    public static string MD5(string InputValue)
    {
        byte[] ValueByteArray = System.Text.Encoding.Default.GetBytes(InputValue);
        ValueByteArray = new MD5CryptoServiceProvider().ComputeHash(ValueByteArray);
        string MD5String = string.Empty;
        for (int i = 0; i < ValueByteArray.Length; i++)
        {
            // Writes two lowercase hex digits per byte, e.g. 10 becomes "0a", for a 32-character
            // result.
            MD5String += ValueByteArray[i].ToString("x").PadLeft(2, '0');
        }
        return MD5String;
    }
}
