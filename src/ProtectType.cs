using System;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// 게임에서 사용되는 숫자를 AES로 암호화해서 메모리에 보관하는 타입
/// 사용할 때에는 Value로 읽고 쓰면 된다.
/// </summary>

public class ProtectType
{
    protected string cipherKey;
    protected string encryptedValue;

    protected long do_not_hacking;

    static readonly RandomNumberGenerator s_rng = RandomNumberGenerator.Create();

    public ProtectType()
    {
        Init(0);
    }
    public ProtectType(long val)
    {
        Init(val);
    }

    /// <summary>
    /// Builds a 16-character key from letters and digits, then stores val both in plain form for
    /// display and encrypted in encryptedValue.
    /// </summary>
    public void Init(long val)
    {
        byte[] randomBytes = new byte[16];
        s_rng.GetBytes(randomBytes);
        for (int i = 0; i < 16; ++i)
        {
            // Appends to the existing key, so calling Init again on the same instance makes the
            // key longer.
            cipherKey += words[randomBytes[i] % 62];
        }

        do_not_hacking = val;
        Value = val;
    }
    public long Value
    {
        get
        {
            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            // Every read decrypts encryptedValue with this instance's own key; GetDisplayValue returns
            // the plain copy instead.
            return Int64.Parse(aes.Decrypt(encryptedValue));
        }
        set
        {
            do_not_hacking = value;

            string strValue = value.ToString();

            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            encryptedValue = aes.Encrypt(strValue);
        }
    }

    public Int64 GetDisplayValue
    {
        get
        {
            return do_not_hacking;
        }
    }

    protected static string words = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
}
