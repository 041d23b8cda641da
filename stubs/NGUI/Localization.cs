// Stand-in for NGUI's Localization (strings file per language) and UILocalize (keeps its UILabel on the string of its key).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads Resources/&lt;currentLanguage&gt;.txt, one "key = value" a line ("\n" in a value is a line break).
/// Get returns the key itself when the key is missing.
/// </summary>
public class Localization
{
    static Localization mInstance;

    string mLanguage = "English";
    string mLoadedPath;
    Dictionary<string, string> mStrings = new Dictionary<string, string>();

    public static Localization instance
    {
        get
        {
            if (mInstance == null) mInstance = new Localization();
            return mInstance;
        }
    }

    public string currentLanguage
    {
        get { return mLanguage; }
        set
        {
            if (mLanguage == value) return;
            mLanguage = value;
            // Labels already on screen follow the new language.
            foreach (UILocalize loc in Object.FindObjectsOfType<UILocalize>()) loc.Localize();
        }
    }

    public string Get(string key)
    {
        if (key == null) return null;
        string path = Path.Combine(Resources.Root, mLanguage + ".txt");
        if (path != mLoadedPath) Load(path);
        string val;
        return mStrings.TryGetValue(key, out val) ? val : key;
    }

    void Load(string path)
    {
        mLoadedPath = path;
        mStrings.Clear();
        if (!File.Exists(path)) return;
        foreach (string line in File.ReadAllLines(path))
        {
            int eq = line.IndexOf('=');
            if (eq <= 0) continue;
            mStrings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }
}

/// <summary>Sets the UILabel on its GameObject to Localization.instance.Get(key) on enable, at Start and whenever key is set.</summary>
public class UILocalize : MonoBehaviour
{
    string mKey;

    public string key
    {
        get { return mKey; }
        set
        {
            mKey = value;
            Localize();
        }
    }

    void OnEnable()
    {
        Localize();
    }

    void Start()
    {
        Localize();
    }

    public void Localize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(mKey)) label.text = Localization.instance.Get(mKey);
    }
}
