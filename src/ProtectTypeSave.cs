/*
 * Mirrors one PlayerPrefs entry, named by key, as an AES-encrypted string using a shared key from
 * DataManager. Construction loads the stored value, or writes a default of zero or an empty string
 * when the entry is empty. Every read of Value, fValue or sValue decrypts the stored entry again.
 * Every write encrypts, saves and refreshes a plain copy that the GetDisplayValue properties
 * return. Only the property matching the constructed type should be used.
 */
using UnityEngine;

public class ProtectTypeSave
{
    protected string cipherKey;

    /// <summary>
    /// Plain copies hold the last assigned value for display and are never read back from storage.
    /// </summary>
    protected int do_not_hacking;
    protected float do_not_hacking_f;
    protected string do_not_hacking_s;
    
    protected readonly string key;
    protected ProtectTypeSaveType type;

    public ProtectTypeSave(string key)
    {
        this.key = key;
        // The single-argument constructor always treats the entry as an int.
        Init();
    }

    /// <summary>
    /// A type other than Float or String runs no Init at all, so cipherKey stays unset; the key-only
    /// constructor always loads as int.
    /// </summary>
    public ProtectTypeSave(string key, ProtectTypeSaveType _type)
    {
        this.key = key;
        this.type = _type;

        if( this.type.Equals( ProtectTypeSaveType.Float) )
        {
            Init_F();
        }
        else if(this.type.Equals(ProtectTypeSaveType.String))
        {
            Init_S();
        }
    }

    public void Init()
    {
        // The same shared key is passed as both arguments to AESCipher.Init, here and in every
        // accessor.
        cipherKey = DataManager.Instance.ProtectTypeSaveKey;

        // GetString returns an empty string for a missing key, so a first run saves an encrypted
        // "0" and the entry exists afterwards.
        if (PlayerPrefs.GetString(key) == null || PlayerPrefs.GetString(key) == string.Empty)
        {
            Value = 0;
        }
        else
        {
            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            // Assigning through the setter re-encrypts and saves the loaded value, and fills the
            // display copy.
            Value = System.Int32.Parse(aes.Decrypt(PlayerPrefs.GetString(key)));
        }
    }

    public void Init_F()
    {
        cipherKey = DataManager.Instance.ProtectTypeSaveKey;

        if (PlayerPrefs.GetString(key) == null || PlayerPrefs.GetString(key) == string.Empty)
        {
            fValue = 0;
        }
        else
        {
            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            fValue = float.Parse(aes.Decrypt(PlayerPrefs.GetString(key)));
        }
    }

    public void Init_S()
    {
        cipherKey = DataManager.Instance.ProtectTypeSaveKey;

        if (PlayerPrefs.GetString(key) == null || PlayerPrefs.GetString(key) == string.Empty)
        {
            sValue = string.Empty;
        }
        else
        {
            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            sValue = aes.Decrypt(PlayerPrefs.GetString(key));
        }
    }

    public int Value
    {
        get
        {
            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            // Reading straight from PlayerPrefs means a write made by another instance using the
            // same key is seen here.
            return System.Int32.Parse(aes.Decrypt(PlayerPrefs.GetString(key)));
        }
        set
        {
            do_not_hacking = value;
            var strValue = value.ToString();

            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            PlayerPrefs.SetString(key, aes.Encrypt(strValue));
        }
    }

    public float fValue
    {
        get
        {
            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            return float.Parse(aes.Decrypt(PlayerPrefs.GetString(key)));
        }
        set
        {
            do_not_hacking_f = value;

            var strValue = value.ToString();

            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            PlayerPrefs.SetString(key, aes.Encrypt(strValue));
        }
    }

    public string sValue
    {
        get
        {
            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            return aes.Decrypt(PlayerPrefs.GetString(key));
        }
        set
        {
            do_not_hacking_s = value;

            AESCipher aes = AESCipher.Instance;
            aes.Init(cipherKey, cipherKey);

            PlayerPrefs.SetString(key, aes.Encrypt(value));
        }
    }

    /// <summary>
    /// Returns the last value loaded or assigned through Value without decrypting.
    /// </summary>
    public int GetDisplayValue
    {
        get
        {
            return do_not_hacking;
        }
    }

    public float GetDisplayValue_F
    {
        get
        {
            return do_not_hacking_f;
        }
    }

    public string GetDisplayValue_S
    {
        get
        {
            return do_not_hacking_s;
        }
    }

}
