/*
 * Tracks twenty achievements, each a record with a target amount, and keeps their saved state in
 * PlayerPrefs. Awake registers the records. Every Update, AcheiveCheck refreshes each record's
 * current amount from DataManager counters, skill levels or skin values. When an achievement first
 * meets its target, the check saves state 1, reports some of them to GPGSManager and increments
 * DataManager._achevieCount. It also raises the shared OnAcheive flag, which drives two indicator
 * sprites. CheckAmountValue lets callers ask whether one achievement is still below its target,
 * and GetAcheiveState / SetAcheiveState read or write the saved state by key.
 */
using System.Collections.Generic;
using UnityEngine;


public class AcheiveManager : MonoBehaviour
{
    /// <summary>
    /// Cache behind the Instance getter; OnApplicationQuit resets it to null so the next access
    /// searches the scene again.
    /// </summary>
    private static AcheiveManager _instance;

    // 업적 관련 데이터
    [HideInInspector] public List<Acheive> _acheivetList = new List<Acheive>();
    /// <summary>
    /// Holds whichever record AcheiveAdd built most recently; after Awake that is the
    /// LevelUpAllSkinAcheive entry, since it is registered last.
    /// </summary>
    public Acheive _acheive;
    /// <summary>
    /// Set active or inactive together with _OnAcheiveSprite2 at the end of every AcheiveCheck,
    /// mirroring OnAcheive; both must be assigned in the Inspector or that final step throws.
    /// </summary>
    public GameObject _OnAcheiveSprite1;
    public GameObject _OnAcheiveSprite2;
    /// <summary>
    /// Within this class the flag is only ever set to true, so once any branch raises it the
    /// sprites stay on until other code clears this public field.
    /// </summary>
    [HideInInspector] public bool OnAcheive = false;

    // 게임 매니져
    private GameManager m_gameManager;

    // 업적 종류
    private string[] _acheiveNames =
    {
        "PunchingMoonAcheive",
        "PunchingJupiterAcheive",
        "PunchingRayAcheive",
        "UsingStrongMammothAcheive",
        "UsingTimeMachineAcheive",
        "UsingAngryStateAcheive",
        "ClashMammothAcheive",
        "ClashPelicanAcheive",
        "ClashTurtleAcheive",
        "ClashRayAcheive",
        "PunchingMeteoGiantBABAAcheive",
        "PunchingUFOZombieBABAAcheive",
        "PunchingBugGolemBABAAcheive",
        "PunchingWasteSantaBABAAcheive",
        "PunchingMissileGangBABAAcheive",
        "PunchingMetaoRobotBABAcheive",
        "LevelUpAllSkillAcheive1",
        "LevelUpAllSkillAcheive2",
        "BuyAllSkinAcheive",
        "LevelUpAllSkinAcheive",
    };

    // getter 함수
    public static AcheiveManager Instance
    {
        // Lazily resolves the component: first the cached field, then a scene search, and as a
        // last resort a new GameObject with the component added.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AcheiveManager)) as AcheiveManager;

                // Reached only when no AcheiveManager exists anywhere in the loaded scenes.
                if (_instance == null)
                {
                    _instance = new GameObject("Acheive Manager").AddComponent<AcheiveManager>();
                }
            }

            return _instance;
        }
    }

    // 업적 열거형 getter 
    public string GetAcheiveName(EAcheive a_acheiveName)
    {
        // The enum value is used directly as an index, so EAcheive must list names in the same
        // order as _acheiveNames; an out-of-range cast value throws IndexOutOfRangeException.
        return _acheiveNames[(int)a_acheiveName];
    }

    /// <summary>
    /// Runs once per component and appends twenty records, so the Instance getter and every later
    /// Update see a populated list. Registration order (7, 8, 9, 6, 0, ...) only changes the order
    /// AcheiveCheck visits records, because every lookup compares attribute strings.
    /// </summary>
    void Awake()
    {
        // 게임 매니져 초기화
        Instance.m_gameManager = GameManager.Instance;

        //  업적 리스트에 업적 등록
        AcheiveAdd(_acheiveNames[7], 0, 80);
        // The second argument becomes the PlayerPrefs key suffix and the third the target; for
        // example index 8 with number 0 gives key "ClashTurtleAcheive0" and target 80.
        AcheiveAdd(_acheiveNames[8], 0, 80);
        AcheiveAdd(_acheiveNames[9], 0, 80);
        AcheiveAdd(_acheiveNames[6], 0, 80);
        AcheiveAdd(_acheiveNames[0], 0, 10);
        AcheiveAdd(_acheiveNames[1], 0, 10);
        AcheiveAdd(_acheiveNames[2], 0, 10);
        AcheiveAdd(_acheiveNames[3], 0, 15);
        AcheiveAdd(_acheiveNames[4], 0, 15);
        AcheiveAdd(_acheiveNames[5], 0, 15);
        AcheiveAdd(_acheiveNames[10], 0, 80);
        AcheiveAdd(_acheiveNames[11], 0, 50);
        AcheiveAdd(_acheiveNames[12], 0, 50);
        AcheiveAdd(_acheiveNames[13], 0, 50);
        AcheiveAdd(_acheiveNames[14], 0, 50);
        AcheiveAdd(_acheiveNames[15], 0, 50);
        // LevelUpAllSkill1 target 5: compared against the lowest of the four skill levels.
        AcheiveAdd(_acheiveNames[16], 0, 5);
        // Uses number 1, so its PlayerPrefs key is "LevelUpAllSkillAcheive21" rather than ending
        // in 0 like every other entry; its target is 10.
        AcheiveAdd(_acheiveNames[17], 1, 10);
        // The target 6 also sets how many skin indexes (1 through 6) AcheiveCheck counts for this
        // entry.
        AcheiveAdd(_acheiveNames[18], 0, 6);
        // Target 7 matches the starting value AcheiveCheck gives this entry, so the entry can
        // reach the target only when every skin value is at least 7.
        AcheiveAdd(_acheiveNames[19], 0, 7);
    }

    // 업적을 추가하는 함수
    private void AcheiveAdd(string a_attribute, int a_number, int a_amount)
    {
        // A fresh object is needed per call because the list stores references; reusing one object
        // would make every entry the same record.
        _acheive = new Acheive();
        _acheive.attribute = a_attribute;
        _acheive.number = a_number;
        // Integer concatenation builds the PlayerPrefs key, for example "PunchingMoonAcheive" + 0
        // gives "PunchingMoonAcheive0"; this key, not attribute, is what the saved state is stored
        // under.
        _acheive.name = a_attribute + a_number;
        _acheive.amount = a_amount;
        // Starts at zero; AcheiveCheck overwrites it on the first Update with the real progress.
        _acheive.curAmount = 0;
        _acheivetList.Add(_acheive);
    }

    // Update is called once per frame
    void Update()
    {
        // 업적 체크 함수
        AcheiveCheck();
    }

    // 게임 종료시 인스턴스를 지음
    public void OnApplicationQuit()
    {
        // Clears the static cache so a later Instance access does a fresh lookup instead of
        // returning a component from the ended session.
        _instance = null;
    }

    // 업적의 상태를 반환하는 함수
    public int GetAcheiveState(string a_acheiveName)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an achievement that was never saved
        // reads as state 0, the "not yet reached" state that AcheiveCheck looks for. Callers must
        // pass the full key (attribute plus number), not the bare name.
        return PlayerPrefs.GetInt(a_acheiveName);
    }

    // 업적의 상태를 변경하는 함수
    public void SetAcheiveState(string a_acheiveName, int state)
    {
        // Only writes the value; it does not call PlayerPrefs.Save. Writing 2 here keeps the first
        // sixteen achievements notifying in AcheiveCheck, while the skill and skin branches notify
        // only on state 1.
        PlayerPrefs.SetInt(a_acheiveName, state);
    }

    // 업적의 카운트 달성 여부를 반환하는 함수 (업적 버튼 클릭을 활성화/비활성화 시킴)
    public bool CheckAmountValue(EAcheive eAcheive)
    {
        // Returns false once the selected achievement's current amount has met its target and true
        // otherwise, including when no record matches, for example before Awake has filled the
        // list.
        string acheiveName = _acheiveNames[(int)eAcheive];

        for (int i = 0; i < _acheivetList.Count; i++)
        {
            if (_acheivetList[i].attribute == acheiveName)
            {
                // Each branch copies the matching DataManager counter into the record first, so
                // the answer reflects live progress. The last four enum values have no branch here
                // and are compared using the curAmount that AcheiveCheck last wrote.
                if (EAcheive.PunchingMoon.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingMoonCount.Value;
                }
                else if (EAcheive.PunchingJupiter.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingJupiterCount.Value;
                }
                else if (EAcheive.PunchingRay.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingRayCount.Value;

                }
                else if (EAcheive.UsingStrongMammoth.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._usingStrongMammothCount.Value;

                }
                else if (EAcheive.UsingTimeMachine.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._usingTimeMachineCount.Value;

                }
                else if (EAcheive.UsingAngryState.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._usingAngryStateCount.Value;

                }
                else if (EAcheive.ClashMammoth.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._clashMammothCount.Value;

                }
                else if (EAcheive.ClashPelican.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._clashPelicanCount.Value;

                }
                else if (EAcheive.ClashTurtle.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._clashTurtleCount.Value;

                }
                else if (EAcheive.ClashRay.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._clashRayCount.Value;

                }
                else if (EAcheive.PunchingMeteoGiantBABA.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingMeteoGiantBABACount.Value;

                }
                else if (EAcheive.PunchingUFOZombieBABA.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingUFOZombieBABACount.Value;

                }
                else if (EAcheive.PunchingBugGolemBABA.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingBugGolemBABACount.Value;

                }
                else if (EAcheive.PunchingWasteSantaBABA.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingWasteSantaBABACount.Value;

                }
                else if (EAcheive.PunchingMissileGangBABA.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingMissileGangBABACount.Value;

                }
                else if (EAcheive.PunchingMetaoRobotBABA.Equals(eAcheive))
                {
                    _acheivetList[i].curAmount = DataManager.Instance._punchingMetaoRobotBABACount.Value;

                }
                // For example PunchingMoon with count 12 against target 10 gives 12 >= 10, so the
                // method returns false right away without scanning further.
                if (_acheivetList[i].curAmount >= _acheivetList[i].amount)
                    return false;
            }
        }
        // Reached when the matching record is still below target or when no record has that
        // attribute.
        return true;
    }

    // 업적을 체크함
    private void AcheiveCheck()
    {
        // Every branch follows the same three steps: refresh curAmount from its source, save state
        // 1 and count it the first time the target is met, then raise OnAcheive if the saved state
        // is 1 or 2 and the target is still met.
        for (int i = 0; i < _acheivetList.Count; i++)
        {
            // 업적이 달 치기인 경우
            if (_acheivetList[i].attribute == _acheiveNames[0])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingMoonCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // Checking for state 0 first means this block runs once per key. It also runs
                    // once in each later session, because the saved 1 blocks it.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // The achievement ID is passed to GPGSManager as a plain string constant; each
                    // branch supplies its own.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_PUNCHING_MOON");
                    // Incremented only inside the state-0 guard, so the total rises by one per
                    // achievement key; clearing PlayerPrefs would let it rise again.
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 || PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    // Both conditions must hold: the saved state shows the achievement was
                    // reached, and the live count still meets the target. The !OnAcheive test only
                    // skips a redundant write.
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }
            }
            // 업적이 '목성'에 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[1])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingJupiterCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Same once-only pattern as the moon branch, with the Jupiter counter and ID.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_PUNCHING_JUPITER");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '날라리'에 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[2])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingRayCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Ray counter and ID; target 10 from Awake.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_PUNCHING_RAY");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '아주강한 매머드'를 사용하는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[3])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._usingStrongMammothCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Uses the strong-mammoth usage counter; target 15 from Awake.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_USING_STRONG_MAMMOTH");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '라이트 닝 타임 머신'을 사용하는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[4])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._usingTimeMachineCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Time-machine usage counter; target 15.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_USING_TIME_MACHINE");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '스패셜 앵그리 스테이트'를 사용하는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[5])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._usingAngryStateCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Angry-state usage counter; target 15.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_USING_ANGRY_STATE");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '그롬'으로 클래시하는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[6])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._clashMammothCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Clash-mammoth counter; target 80.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_CLASH_MAMMOTH");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '로스트펠리컨'으로 클래시하는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[7])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._clashPelicanCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Pelican clash counter; target 80.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_CLASH_PELICAN");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '톡투미 터틀'으로 클래시하는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[8])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._clashTurtleCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Turtle clash counter; target 80.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_CLASH_TURTLE");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }
            }
            // 업적이 '타이달 레이'으로 클래시하는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[9])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._clashRayCount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Ray clash counter; target 80.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_CLASH_RAY");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '메테오 자이언트'를 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[10])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingMeteoGiantBABACount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // In this branch and the next five, reaching the target saves state 1 and
                    // increments the count but makes no GPGSManager call.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }
            }
            // 업적이 'UFO 좀비'를 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[11])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingUFOZombieBABACount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // UFO zombie counter; target 50.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }
            }
            // 업적이 '벅 골렘'을 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[12])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingBugGolemBABACount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // Bug golem counter; target 50.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '웨이스트 산타'를 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[13])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingWasteSantaBABACount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // Waste Santa counter; target 50.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '미사일 갱'를 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[14])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingMissileGangBABACount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // Missile gang counter; target 50.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '메타오 로봇'를 치는 것인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[15])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = DataManager.Instance._punchingMetaoRobotBABACount.Value;

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // Metao robot counter; target 50.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 ||
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 2)
                {
                    if (_acheivetList[i].curAmount >= _acheivetList[i].amount && !OnAcheive)
                    {
                        OnAcheive = true;
                    }
                }

            }
            // 업적이 '스킬 모두 5 달성' 인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[16])
            {
                // 스킬 레벨이 5 이면서 5를 미달성했더라면 
                if (DataManager.Instance.powerSkillLevel.Value <= _acheivetList[i].amount || PlayerPrefs.GetInt(_acheivetList[i].name) == 0)
                {
                    // The checks bring curAmount down to the lowest of the four skill levels; for
                    // example power 5, bounce 6, ruby 4, mammoth 1 gives 1.
                    _acheivetList[i].curAmount = DataManager.Instance.powerSkillLevel.Value;

                    // Each test uses >=, so equal levels also reassign curAmount to the same
                    // value, which leaves the minimum unchanged.
                    if (_acheivetList[i].curAmount >= DataManager.Instance.bounceSkillLevel.Value)
                    {
                        _acheivetList[i].curAmount = DataManager.Instance.bounceSkillLevel.Value;
                    }
                    if (_acheivetList[i].curAmount >= DataManager.Instance.moreRubySkillLevel.Value)
                    {
                        _acheivetList[i].curAmount = DataManager.Instance.moreRubySkillLevel.Value;
                    }
                    if (_acheivetList[i].curAmount >= DataManager.Instance.mammothSkillLevel.Value)
                    {
                        _acheivetList[i].curAmount = DataManager.Instance.mammothSkillLevel.Value;
                    }

                    // 업적 달성 처리를 함
                    if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                        _acheivetList[i].curAmount >= _acheivetList[i].amount)
                    {
                        // For example a lowest skill level of 5 against target 5 saves state 1 and
                        // reports the first all-skill ID.
                        PlayerPrefs.SetInt(_acheivetList[i].name, 1);

                        GPGSManager.InputAcheive("ACHIEVEMENT_ID_LEVEL_UP_ALL_SKILL_1");
                        ++DataManager.Instance._achevieCount.Value;
                    }

                    // 업적 상태에 따라 알림을 띠움
                    if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 &&
                        PlayerPrefs.GetInt(_acheivetList[i].name) == 1)
                    {
                        // The condition tests the same key for 1 twice, so here only state 1
                        // raises the flag, and the live level is not rechecked. State 2 suppresses
                        // notification in this branch and in the skin branches below.
                        OnAcheive = true;
                    }
                }
                // 스킬 레벨이 5 보다 크다면
                else
                {
                    // Reached only once the achievement is saved and the power level is past the
                    // target.
                    _acheivetList[i].curAmount = _acheivetList[i].amount;
                }

            }
            // 업적이 '스킬 모두 10 달성' 인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[17])
            {
                // 스킬 레벨이 10 이면서 10를 미달성했더라면 
                if (DataManager.Instance.powerSkillLevel.Value <= _acheivetList[i].amount || PlayerPrefs.GetInt(_acheivetList[i].name) == 0)
                {
                    // Here the comparisons are nested: ruby is read only if bounce did not exceed
                    // curAmount, and mammoth only if ruby did not. For example power 10 and bounce
                    // 12 leave curAmount at 10 without reading ruby or mammoth.
                    _acheivetList[i].curAmount = DataManager.Instance.powerSkillLevel.Value;

                    // 현재 체크 값을 설정함
                    if (_acheivetList[i].curAmount >= DataManager.Instance.bounceSkillLevel.Value)
                    {
                        _acheivetList[i].curAmount = DataManager.Instance.bounceSkillLevel.Value;

                        if (_acheivetList[i].curAmount >= DataManager.Instance.moreRubySkillLevel.Value)
                        {
                            _acheivetList[i].curAmount = DataManager.Instance.moreRubySkillLevel.Value;
                            if (_acheivetList[i].curAmount >= DataManager.Instance.mammothSkillLevel.Value)
                            {
                                // The mammoth skill tops out at mammothMaxLevel (5): at that level
                                // a value above 5 keeps the ruby level, else the mammoth level
                                // replaces it.
                                if (_acheivetList[i].curAmount > GameManager.Instance.mammothMaxLevel && DataManager.Instance.mammothSkillLevel.Value >= GameManager.Instance.mammothMaxLevel)
                                {
                                    // For example, with a max of 5, power 12, bounce 11, ruby 10
                                    // and mammoth 5 give curAmount 10, which meets target 10.
                                    // Mammoth 4 instead falls through to 4.
                                    _acheivetList[i].curAmount = DataManager.Instance.moreRubySkillLevel.Value;
                                }
                                else
                                {
                                    _acheivetList[i].curAmount = DataManager.Instance.mammothSkillLevel.Value;
                                }
                            }
                        }
                    }

                    // 업적 달성 처리를 함
                    if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                        _acheivetList[i].curAmount >= _acheivetList[i].amount)
                    {
                        // Saves the key "LevelUpAllSkillAcheive21" and reports the second
                        // all-skill ID once.
                        PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                        GPGSManager.InputAcheive("ACHIEVEMENT_ID_LEVEL_UP_ALL_SKILL_2");
                        ++DataManager.Instance._achevieCount.Value;
                    }

                    // 업적 상태에 따라 알림을 띠움
                    if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 &&
                        PlayerPrefs.GetInt(_acheivetList[i].name) == 1)
                    {
                        // As in the first skill branch, only state 1 raises the flag here.
                        OnAcheive = true;
                    }
                }
                else
                {
                    // Reached only when power exceeds 10 and the achievement is already saved;
                    // curAmount is pinned to the target, so CheckAmountValue then answers false.
                    _acheivetList[i].curAmount = _acheivetList[i].amount;
                }
            }
            // 업적이 '모든 스킨 구매' 인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[18])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = 0;
                // Counts skin indexes 1 through amount (1 to 6). Index 0 is not checked, and any
                // value above zero counts as unlocked; for example skins 1, 2 and 4 unlocked give
                // curAmount 3.
                for (int j = 1; j < _acheivetList[i].amount + 1; ++j)
                {
                    if (DataManager.Instance.GetSkinUnlock(j) > 0)
                    {
                        _acheivetList[i].curAmount++;
                    }
                }

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    // Uses the same ID string as the level-up-all-skins branch below.
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_ALL_SKINS");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 &&
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 1)
                {
                    OnAcheive = true;
                }

            }
            // 업적이 '모든 스킨 성장' 인 경우
            else if (_acheivetList[i].attribute == _acheiveNames[19])
            {
                // 현재 체크 값을 설정함
                _acheivetList[i].curAmount = 7;
                // Walks indexes 0 to SKIN_COUNT-1, so skin 0 is included here, unlike the purchase
                // count above. curAmount ends as the smallest skin value capped at 7; for example
                // values 7, 7, 3 give 3, and any skin at 0 gives 0.
                for (int j = 0; j < DataManager.SKIN_COUNT; ++j)
                {
                    if (_acheivetList[i].curAmount > DataManager.Instance.GetSkinUnlock(j))
                    {
                        _acheivetList[i].curAmount = DataManager.Instance.GetSkinUnlock(j);
                    }
                }

                // 업적 달성 처리를 함
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 0 &&
                    _acheivetList[i].curAmount >= _acheivetList[i].amount)
                {
                    // Met only when every skin value is at least 7, because the cap at 7 equals
                    // the target.
                    PlayerPrefs.SetInt(_acheivetList[i].name, 1);
                    GPGSManager.InputAcheive("ACHIEVEMENT_ID_ALL_SKINS");
                    ++DataManager.Instance._achevieCount.Value;
                }

                // 업적 상태에 따라 알림을 띠움
                if (PlayerPrefs.GetInt(_acheivetList[i].name) == 1 &&
                    PlayerPrefs.GetInt(_acheivetList[i].name) == 1)
                {
                    OnAcheive = true;
                }
            }
        }

        // 업적 달성 여부 화면에 띠우기
        _OnAcheiveSprite1.SetActive(OnAcheive);
        // Both sprites always share one state, copied from OnAcheive after every record has been
        // checked.
        _OnAcheiveSprite2.SetActive(OnAcheive);
    }

    // 업적 열거형
    public enum EAcheive
    {
        /// <summary>
        /// Each member's numeric value indexes _acheiveNames, so inserting or reordering members
        /// here without changing the array remaps every name lookup.
        /// </summary>
        PunchingMoon,
        PunchingJupiter,
        PunchingRay,
        UsingStrongMammoth,
        UsingTimeMachine,
        UsingAngryState,
        ClashMammoth,
        ClashPelican,
        ClashTurtle,
        ClashRay,
        PunchingMeteoGiantBABA,
        PunchingUFOZombieBABA,
        PunchingBugGolemBABA,
        PunchingWasteSantaBABA,
        PunchingMissileGangBABA,
        PunchingMetaoRobotBABA,
        /// <summary>
        /// Together with the next member, this maps to an entry whose progress is the lowest skill
        /// level rather than a DataManager counter.
        /// </summary>
        LevelUpAllSkill1,
        LevelUpAllSkill2,
        /// <summary>
        /// Progress is the number of unlocked skins among indexes 1 to 6.
        /// </summary>
        BuyAllSkin,
        /// <summary>
        /// Progress is the lowest skin value, capped at 7.
        /// </summary>
        LevelUpAllSkin,
    };

    // 업적 클래스
    public class Acheive
    {
        /// <summary>
        /// Base name taken from _acheiveNames; AcheiveCheck and CheckAmountValue pick a record's
        /// branch by comparing this string.
        /// </summary>
        public string attribute;
        /// <summary>
        /// Suffix appended to attribute to form name; 0 for every entry except
        /// LevelUpAllSkillAcheive2, which uses 1.
        /// </summary>
        public int number;
        /// <summary>
        /// PlayerPrefs key holding the saved state: 0 or missing means not reached, 1 means
        /// reached, and 2 is also treated as reached by the first sixteen branches.
        /// </summary>
        public string name;
        /// <summary>
        /// Target that curAmount must meet or exceed; fixed in Awake.
        /// </summary>
        public int amount;
        /// <summary>
        /// Live progress, overwritten every Update by AcheiveCheck, and for the first sixteen
        /// achievements also by CheckAmountValue.
        /// </summary>
        public int curAmount;
    };
}
