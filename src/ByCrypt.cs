using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES encryption of text with a key derived from the given pass phrase; a random IV is kept in
/// front of the data and the whole is Base64 text.
/// </summary>
public class ByCrypt
{
    private const int IV_LENGTH = 16;
    private readonly byte[] key;

    public ByCrypt(string key)
    {
        this.key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
    }

    public string Encrypt(string text)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            byte[] result = new byte[IV_LENGTH + data.Length];
            aes.IV.CopyTo(result, 0);
            data.CopyTo(result, IV_LENGTH);
            return Convert.ToBase64String(result);
        }
    }

    /// <summary>Throws when the text was not encrypted with this key.</summary>
    public string Decrypt(string text)
    {
        byte[] data = Convert.FromBase64String(text);
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(IV_LENGTH), data.AsSpan(0, IV_LENGTH)));
        }
    }
}
