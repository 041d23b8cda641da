using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-CBC with PKCS7 padding; the key and IV are the UTF-8 bytes of the strings given to Init,
/// and the cipher text is Base64.
/// </summary>
public class AESCipher
{
    private static AESCipher _instance;

    private Aes m_aes = Aes.Create();

    public static AESCipher Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AESCipher();
            }

            return _instance;
        }
    }

    public void Init(string key, string iv)
    {
        m_aes.Key = Encoding.UTF8.GetBytes(key);
        m_aes.IV = Encoding.UTF8.GetBytes(iv);
    }

    public string Encrypt(string plain)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(plain);
        return Convert.ToBase64String(m_aes.EncryptCbc(bytes, m_aes.IV, PaddingMode.PKCS7));
    }

    public string Decrypt(string cipher)
    {
        byte[] bytes = Convert.FromBase64String(cipher);
        return Encoding.UTF8.GetString(m_aes.DecryptCbc(bytes, m_aes.IV, PaddingMode.PKCS7));
    }
}
