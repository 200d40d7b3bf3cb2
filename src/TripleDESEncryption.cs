/*
 * Encrypts and decrypts byte arrays with Triple DES, using a key derived from a string. The MD5
 * hash of the string's UTF-8 bytes gives a 16-byte key. Both methods must use the same string and
 * the same settings: ECB mode with PKCS7 padding, so no IV is involved. Output is padded to a
 * multiple of 8 bytes; for example, 10 bytes of input give 16.
 */
using System.Security.Cryptography;
using System.Text;

public class TripleDESEncryption
{
    public static byte[] Encrypt(byte[] datas, string keyHash)
    {
        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
        {
            byte[] key = md5.ComputeHash(Encoding.UTF8.GetBytes(keyHash));
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider
            {
                Key = key,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            })
            {
                // TransformFinalBlock handles the whole array in one call, padding included.
                return des.CreateEncryptor().TransformFinalBlock(datas, 0, datas.Length);
            }
        }
    }

    public static byte[] Decrypt(byte[] datas, string keyHash)
    {
        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
        {
            byte[] key = md5.ComputeHash(Encoding.UTF8.GetBytes(keyHash));
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider
            {
                Key = key,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            })
            {
                try
                {
                    // A wrong key or corrupted data usually fails the padding check here.
                    return des.CreateDecryptor().TransformFinalBlock(datas, 0, datas.Length);
                }
                catch
                {
                    // Returns null on any failure, so callers must check for null rather than
                    // catch exceptions.
                    return null;
                }
            }
        }
    }
}
