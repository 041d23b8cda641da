/*
 * Keeps the player's saved values in one lazily built singleton, with one ProtectTypeSave per
 * PlayerPrefs name. Instance creates the object and then runs CreateFields once, so each field
 * exists only after the first Instance access. Skin levels are held apart from the ProtectTypeSave
 * fields, as a plain int array indexed by skin. LoadSkinUnlockState fills that array from UISkin's
 * "SkinUnlock" string, and GetSkinUnlock and SetSkinUnlock read and write it.
 */
using UnityEngine;

/// <summary>
/// The player's saved data: every value is a ProtectTypeSave kept encrypted in PlayerPrefs.
/// </summary>
public class DataManager
{
    /// <summary>
    /// DataManager is a plain class rather than a component, so there is no scene object to find;
    /// Instance creates this with new on first use.
    /// </summary>
    private static DataManager _instance;

    // Shared AES key and IV of every ProtectTypeSave (16 ASCII characters: AES-128)
    private const string SAVE_KEY = "bAbA7hIt4fAr2aWy";

    /// <summary>
    /// This is the size of the skin array and matches the seven CharMode values 0..6.
    /// LoadSkinUnlockState ignores saved entries past this count.
    /// </summary>
    public const int SKIN_COUNT = 7;

    // Skin levels by skin index: 0 locked, 1..7 levels
    private int[] m_skinUnlock = new int[SKIN_COUNT];

    // 1 once the player accepted the review popup
    public int IsRating;

    /// <summary>
    /// Each of these fields stays null until Instance runs CreateFields, which builds it with its
    /// PlayerPrefs name.
    /// </summary>
    public ProtectTypeSave haveRuby;
    public ProtectTypeSave powerSkillLevel;
    public ProtectTypeSave bounceSkillLevel;
    public ProtectTypeSave moreRubySkillLevel;
    public ProtectTypeSave mammothSkillLevel;
    /// <summary>
    /// Its value indexes BabaManager's skin prefabs and m_skinUnlock, so it has to stay within
    /// 0..SKIN_COUNT-1. AngryPointNormal treats 3 as the Santa skin.
    /// </summary>
    public ProtectTypeSave curCharMode;
    public ProtectTypeSave gamePlayCount;

    public ProtectTypeSave highSumDistance;
    public ProtectTypeSave highDistance;
    public ProtectTypeSave highGetRuby;
    /// <summary>
    /// The underscore-prefixed fields are saved under their name without the underscore; for
    /// example, this one uses "weeklyHighSumDistance".
    /// </summary>
    public ProtectTypeSave _weeklyHighSumDistance;
    public ProtectTypeSave _weeklyHighDistance;

    public ProtectTypeSave timeMachineItemCount;
    public ProtectTypeSave mammothPowerUpItemCount;
    public ProtectTypeSave angryModeItemCount;

    public ProtectTypeSave _achevieCount;
    public ProtectTypeSave _reAchvieCount;

    public ProtectTypeSave _attendanceDay;
    /// <summary>
    /// This is the only field built with ProtectTypeSaveType.String; every other field uses the
    /// one-argument constructor.
    /// </summary>
    public ProtectTypeSave _lastAttendance_dateTime;
    public ProtectTypeSave _oneWeeked;

    // Achievement counters
    public ProtectTypeSave _punchingMoonCount;
    public ProtectTypeSave _punchingJupiterCount;
    public ProtectTypeSave _punchingRayCount;
    public ProtectTypeSave _usingStrongMammothCount;
    public ProtectTypeSave _usingTimeMachineCount;
    public ProtectTypeSave _usingAngryStateCount;
    public ProtectTypeSave _clashMammothCount;
    public ProtectTypeSave _clashPelicanCount;
    public ProtectTypeSave _clashTurtleCount;
    public ProtectTypeSave _clashRayCount;
    public ProtectTypeSave _punchingMeteoGiantBABACount;
    public ProtectTypeSave _punchingUFOZombieBABACount;
    public ProtectTypeSave _punchingBugGolemBABACount;
    public ProtectTypeSave _punchingWasteSantaBABACount;
    public ProtectTypeSave _punchingMissileGangBABACount;
    public ProtectTypeSave _punchingMetaoRobotBABACount;

    public static DataManager Instance
    {
        get
        {
            // Stored before the fields are built: each ProtectTypeSave reads ProtectTypeSaveKey
            // through Instance.
            if (_instance == null)
            {
                _instance = new DataManager();
                _instance.CreateFields();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Every ProtectTypeSave receives this same constant. Changing it would leave values written
    /// under the old key unreadable.
    /// </summary>
    public string ProtectTypeSaveKey
    {
        get
        {
            return SAVE_KEY;
        }
    }

    private void CreateFields()
    {
        haveRuby = new ProtectTypeSave("haveRuby");
        powerSkillLevel = new ProtectTypeSave("powerSkillLevel");
        bounceSkillLevel = new ProtectTypeSave("bounceSkillLevel");
        moreRubySkillLevel = new ProtectTypeSave("moreRubySkillLevel");
        mammothSkillLevel = new ProtectTypeSave("mammothSkillLevel");
        curCharMode = new ProtectTypeSave("curCharMode");
        gamePlayCount = new ProtectTypeSave("gamePlayCount");

        highSumDistance = new ProtectTypeSave("highSumDistance");
        highDistance = new ProtectTypeSave("highDistance");
        highGetRuby = new ProtectTypeSave("highGetRuby");
        _weeklyHighSumDistance = new ProtectTypeSave("weeklyHighSumDistance");
        _weeklyHighDistance = new ProtectTypeSave("weeklyHighDistance");

        timeMachineItemCount = new ProtectTypeSave("timeMachineItemCount");
        mammothPowerUpItemCount = new ProtectTypeSave("mammothPowerUpItemCount");
        angryModeItemCount = new ProtectTypeSave("angryModeItemCount");

        _achevieCount = new ProtectTypeSave("achevieCount");
        _reAchvieCount = new ProtectTypeSave("reAchvieCount");

        _attendanceDay = new ProtectTypeSave("attendanceDay");
        _lastAttendance_dateTime = new ProtectTypeSave("lastAttendance_dateTime", ProtectTypeSaveType.String);
        _oneWeeked = new ProtectTypeSave("oneWeeked");

        _punchingMoonCount = new ProtectTypeSave("punchingMoonCount");
        _punchingJupiterCount = new ProtectTypeSave("punchingJupiterCount");
        _punchingRayCount = new ProtectTypeSave("punchingRayCount");
        _usingStrongMammothCount = new ProtectTypeSave("usingStrongMammothCount");
        _usingTimeMachineCount = new ProtectTypeSave("usingTimeMachineCount");
        _usingAngryStateCount = new ProtectTypeSave("usingAngryStateCount");
        _clashMammothCount = new ProtectTypeSave("clashMammothCount");
        _clashPelicanCount = new ProtectTypeSave("clashPelicanCount");
        _clashTurtleCount = new ProtectTypeSave("clashTurtleCount");
        _clashRayCount = new ProtectTypeSave("clashRayCount");
        _punchingMeteoGiantBABACount = new ProtectTypeSave("punchingMeteoGiantBABACount");
        _punchingUFOZombieBABACount = new ProtectTypeSave("punchingUFOZombieBABACount");
        _punchingBugGolemBABACount = new ProtectTypeSave("punchingBugGolemBABACount");
        _punchingWasteSantaBABACount = new ProtectTypeSave("punchingWasteSantaBABACount");
        _punchingMissileGangBABACount = new ProtectTypeSave("punchingMissileGangBABACount");
        _punchingMetaoRobotBABACount = new ProtectTypeSave("punchingMetaoRobotBABACount");

        // The first skin is owned from the start
        m_skinUnlock[0] = 1;
    }

    /// <summary>
    /// There is no bounds check, so a charMode outside 0..6 throws IndexOutOfRangeException.
    /// </summary>
    public int GetSkinUnlock(int charMode)
    {
        return m_skinUnlock[charMode];
    }

    // Kept in memory only; UISkin saves the levels under "SkinUnlock"
    public void SetSkinUnlock(int charMode, int level)
    {
        // The same 0..6 range applies here. A level written here is lost on restart unless UISkin
        // saves the list.
        m_skinUnlock[charMode] = level;
    }

    /// <summary>
    /// Reads UISkin's "SkinUnlock" list ("1,0,3,0,0,0,0"); nothing saved keeps the defaults.
    /// </summary>
    public void LoadSkinUnlockState()
    {
        // Unity returns an empty string when the key was never saved.
        string skinUnlock = PlayerPrefs.GetString("SkinUnlock");

        // Returning early keeps the defaults from CreateFields: skin 0 at level 1 and every other
        // skin at 0.
        if (string.IsNullOrEmpty(skinUnlock))
        {
            return;
        }

        string[] st = skinUnlock.Split(',');

        // A list longer than SKIN_COUNT is cut off. A shorter list leaves the remaining skins
        // untouched; for example, "1,0,3" sets skins 0..2 and keeps 3..6 as they were.
        for (int i = 0; i < st.Length && i < SKIN_COUNT; i++)
        {
            int level;

            // UISkin stops its list at the first locked skin, which may leave an empty entry
            if (int.TryParse(st[i], out level))
            {
                // A saved entry overwrites the default even at index 0, so "0" there relocks the
                // first skin. An unparsable entry such as the middle of "2,,1" keeps its previous
                // value.
                m_skinUnlock[i] = level;
            }
        }
    }
}
