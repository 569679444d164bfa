/*
 * Encrypts and decrypts Unicode text with Triple DES, using a key derived from a string by MD5 and
 * a zero IV. Encryption returns raw bytes, while Decryption expects Base64 text, so the ciphertext
 * has to be Base64-encoded between the two calls.
 */
using System;
using System.Text;
using System.Security.Cryptography;

 class tripple
{
  public static byte[] Encryption(string PlainText, string key)
    {
        TripleDES des = CreateDES(key);
        ICryptoTransform ct = des.CreateEncryptor();

        // Unicode here is UTF-16, so each character becomes two bytes before padding to the 8-byte
        // block.
        byte[] input = Encoding.Unicode.GetBytes(PlainText);

        return ct.TransformFinalBlock(input, 0, input.Length);
    }

    public static string Decryption(string CypherText, string key)
    {
        byte[] b = Convert.FromBase64String(CypherText);

        TripleDES des = CreateDES(key);
        ICryptoTransform ct = des.CreateDecryptor();

        byte[] output = ct.TransformFinalBlock(b, 0, b.Length);

        return Encoding.Unicode.GetString(output);
    }

    private static TripleDES CreateDES(string key)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        TripleDES des = new TripleDESCryptoServiceProvider();

        // MD5 gives 16 bytes, which Triple DES accepts as a two-part key, and the same string
        // always yields the same key.
        des.Key = md5.ComputeHash(Encoding.Unicode.GetBytes(key));
        // BlockSize is 64 bits, so the IV is 8 bytes, all zero.
        des.IV = new byte[des.BlockSize / 8];

        return des;
    }
}
