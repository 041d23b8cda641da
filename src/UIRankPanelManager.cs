/*
 * Runs the ranking screen: it slides the screen in, checks the device id with the ranking server,
 * fetches a leaderboard page, and fills the child RankPanelManager popup plus the prize and
 * event-prize popups from the reply. Every server call goes through WWWRankManager with a
 * callback, and the callbacks read the manager's shared _responseData instead of a passed value. A
 * known id follows ShowMyRankTable into CompleteGetRankTable. An unknown id opens name entry and
 * then runs a chain: CompleteContainsName, CompleteGetMyRank, CompleteRankListSumDistance, then
 * the weekly and total count callbacks. The child popup steps _curIdx and calls ReGetRankTable
 * when it is over-scrolled.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using SimpleJSON;

public class UIRankPanelManager : MonoBehaviour {
    public UILabel _titleLabel;
    public UILabel _readyLabel;
    [SerializeField] private GameObject _nameInputObject;
    [SerializeField] private GameObject _noInternet;
    [SerializeField] private GameObject _prizeList;
    [SerializeField] private UILabel _explanLabel;
    [SerializeField] private GameObject _eventPrize;
    [SerializeField] private UILabel _eventPrizeLabel;

    /// <summary>
    /// _myRank is one-based; _curIdx is the zero-based index of the first row shown; the child
    /// popup uses _totalUserCount to decide whether a next page exists.
    /// </summary>
    public int _myRank;
    public int _curIdx;
    public int _totalUserCount;

    private int _myScore;
    private GameObject _rankPanel;
    private WWWRankManager _wwwRankManager;

    /// <summary>
    /// Holds _sumDistanceMode or _distanceMode. The string is sent with each request and is also
    /// the JSON key for each row's score.
    /// </summary>
    public string _rankMode;//{ sumDistance, distance}
    /// <summary>
    /// Page size: the number of rows built in the popup and requested per fetch.
    /// </summary>
    public readonly int _maxListLength = 25;
    public readonly string _sumDistanceMode = "sumDistance";
    public readonly string _distanceMode = "distance";

    /// <summary>
    /// Last-period ranks and the prize amounts mapped from them. These are set only when a reply
    /// carries prize 1, and UIPrizeList reads them through the properties below.
    /// </summary>
    private int _lastSumDistanceRank;
    private int _lastDistanceRank;
    private int _sumDistancePrizeValue;
    private int _distancePrizeValue;
    private int _prizeCode;
    private int _eventPrizeCode;

    public int LastSumDistanceRank { get { return _lastSumDistanceRank; } }
    public int LastDistanceRank { get { return _lastDistanceRank; } }
    public int SumDistancePrizeValue { get { return _sumDistancePrizeValue; } }
    public int DistancePrizeValue { get { return _distancePrizeValue; } }
    public int PrizeCode { get { return _prizeCode; } }

    void Awake() {
        _wwwRankManager = WWWRankManager.Instance;
    }

    void Start() {
        gameObject.GetComponent<TweenPosition>().Reset();

        // The name input, no-internet and prize popups stay hidden until a callback asks for them.
        _nameInputObject.SetActive(false);
        _noInternet.SetActive(false);
        _prizeList.SetActive(false);
    }

    /// <summary>
    /// True resets to the sum distance board, slides the screen in and checks the stored id with
    /// the server. False destroys only the child list popup.
    /// </summary>
    public void SetActivity(bool _state) {
        if (_state == true) {
            _rankMode = _sumDistanceMode;

            ShowNoInternet(false);
            Show();

            // GetString returns an empty string for a missing key, so the first run stores the
            // device identifier as the id and later runs reuse it.
            if (PlayerPrefs.GetString("id") == string.Empty || PlayerPrefs.GetString("id") == null) {
                PlayerPrefs.SetString("id", SystemInfo.deviceUniqueIdentifier.ToString());
            }
            // On success, CompleteContainsId loads the player's page; the failure callback opens
            // name entry instead.
            WWWRankManager.Instance.ContainsIdWrap(PlayerPrefs.GetString("id"), CompleteContainsId, FailedContainsId);

            _explanLabel.text = Localization.instance.Get("InputIDExplan");
        } else {
            Destroy(_rankPanel);
        }
    }

    public void ShowMyRankTable() {
        // Passes -1 instead of a start index; the start actually used is read back from curIdx in
        // the reply.
        _wwwRankManager.GetRankTableWrap(_rankMode, -1, _maxListLength, new WWWRankManager.BoolDelegate(CompleteGetRankTable));
    }

    public void ShowTopRankTable() {
        // Start index 0 requests the first page of the current board.
        _wwwRankManager.GetRankTableWrap(_rankMode, 0, _maxListLength, new WWWRankManager.BoolDelegate(CompleteGetRankTable));
    }

    /// <summary>
    /// Handles every page fetch; a false state shows the no-internet overlay. On success it fills
    /// both boards' summaries, takes _myRank and _curIdx for the active board, fills all rows,
    /// scrolls to the player's row if it is on this page, then handles pending prizes.
    /// </summary>
    private void CompleteGetRankTable(bool state) {
        if (state == true) {
            // The popup and its rows are built on the first successful reply and reused for later
            // pages; if the player destroyed it, it is rebuilt here.
            if (_rankPanel == null) {
                _rankPanel = NGUITools.AddChild(gameObject, Resources.Load("NGUI UI/Prefeb/Rank Panel Manager") as GameObject);
                _rankPanel.GetComponent<RankPanelManager>().CreateRankList(_maxListLength);
            }
            RankPanelManager rankPanelManager = _rankPanel.GetComponent<RankPanelManager>();

            //Sum Distance
            int sumDistanceRank = _wwwRankManager._responseData["sumDistanceRank"].AsInt;
            int sumDistanceScore = _wwwRankManager._responseData["sumDistance"].AsInt;
            int sumDistanceWeeklyCount = _wwwRankManager._responseData["sumDistanceWeeklyCount"].AsInt;
            // Truncated percentile: rank 30 of 200 weekly entries gives 30/200*100 = 15, so the
            // label reads 30, the localized rank word, then (15%).
            string sumDistanceRate = ((int)(((float)sumDistanceRank / (float)sumDistanceWeeklyCount) * 100)).ToString();

            DataManager.Instance._weeklyHighSumDistance.Value = sumDistanceScore;

            // Without a positive score, dashes replace the rank and percent.
            if (sumDistanceScore > 0) {
                rankPanelManager._sumDistanceRankLabel.text = sumDistanceRank + " " + Localization.instance.Get("1Rank") + " (" + sumDistanceRate + "%)";
            } else {
                rankPanelManager._sumDistanceRankLabel.text = "- " + Localization.instance.Get("1Rank") + " ( - %)";
            }
            // The #,0 format adds group separators, so 12345 prints as 12,345 under a culture that
            // groups with commas.
            rankPanelManager._sumDistanceScoreLabel.text = string.Format("{0:#,0}", sumDistanceScore) + "m";

            // Only the active board sets _myRank and _curIdx, so the highlight and auto-scroll
            // follow the board being shown.
            if (_rankMode == _sumDistanceMode) {
                _myRank = sumDistanceRank;
                _curIdx = _wwwRankManager._responseData["curIdx"].AsInt;
            }

            // Distance
            int distanceRank = _wwwRankManager._responseData["distanceRank"].AsInt;
            int distanceScore = _wwwRankManager._responseData["distance"].AsInt;
            int distanceWeeklyCount = _wwwRankManager._responseData["distanceWeeklyCount"].AsInt;
            string distanceRate = ((int)(((float)distanceRank / (float)distanceWeeklyCount) * 100)).ToString();

            DataManager.Instance._weeklyHighDistance.Value = distanceScore;
            if (distanceScore > 0) {
                rankPanelManager._distacneRankLabel.text = distanceRank + " " + Localization.instance.Get("1Rank") + " (" + distanceRate + "%)";
            } else {
                rankPanelManager._distacneRankLabel.text = "- " + Localization.instance.Get("1Rank") + " ( - %)";
            }
            rankPanelManager._distanceScoreLabel.text = string.Format("{0:#,0}", distanceScore) + "m";

            if (_rankMode == _distanceMode) {
                _myRank = distanceRank;
                _curIdx = _wwwRankManager._responseData["curIdx"].AsInt;
            }

            // Restarts the popup's countdown from this reply, using the current Time.time as its
            // zero point.
            _totalUserCount = _wwwRankManager._responseData["totalUserCount"].AsInt;
            rankPanelManager._remainingTime = _wwwRankManager._responseData["remainingTime"].AsInt;
            rankPanelManager._startRemainingTime = Time.time;

            // Rows past the reply's rankData count are blanked, so nothing from a previous page
            // remains. A last page with 10 entries fills rows 0-9 and dashes rows 10-24.
            for (int i = 0; i < _maxListLength; i++) {
                if (i < _wwwRankManager._responseData["rankData"].Count) {
                    rankPanelManager._rankUser[i].name = "User " + (i + 1);
                    if (_wwwRankManager._responseData["rankData"][i][_rankMode].AsInt > 0) {
                        // The displayed rank is one-based and absolute: _curIdx 50 with i 3 gives
                        // 54. A zero score shows a dash instead.
                        rankPanelManager._rankUser[i].GetComponent<LankUser>().m_lank.text = (_curIdx + 1 + i).ToString();
                    } else {
                        rankPanelManager._rankUser[i].GetComponent<LankUser>().m_lank.text = "-";
                    }
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_name.text = _wwwRankManager._responseData["rankData"][i]["name"];
                    // int.Parse throws if the score field is not an integer string.
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_score.text = string.Format("{0:#,0}", (int.Parse(_wwwRankManager._responseData["rankData"][i][_rankMode])));
                } else {
                    rankPanelManager._rankUser[i].name = "User " + (i + 1);
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_lank.text = "-";
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_name.text = "-";
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_score.text = "-";
                }

                // Row i belongs to the player when _curIdx + i equals _myRank - 1; it gets the
                // tinted bar and its score goes to _myScore. Other rows are set back to white
                // because rows are reused across pages.
                if (_curIdx + i == _myRank - 1) {
                    rankPanelManager._rankUser[i].transform.Find("Sprite (bar1)").GetComponent<UISprite>().color = new Color32(255, 255, 196, 255);
                    _myScore = _wwwRankManager._responseData["rankData"][i][_rankMode].AsInt;
                } else {
                    rankPanelManager._rankUser[i].transform.Find("Sprite (bar1)").GetComponent<UISprite>().color = Color.white;
                }
            }

            // Scrolls only if the player's row is on this page. Rank 57 with _curIdx 50 passes 56
            // % 25 = 6, which equals the row position only when _curIdx is a multiple of
            // _maxListLength.
            if (_curIdx <= _myRank - 1 && _myRank - 1 < _curIdx + _maxListLength) {
                rankPanelManager.ShowMyRankList((_myRank - 1) % _maxListLength);
            }

            // Prize code 1 maps each board's last rank to an amount by bands. Rank 2 gives 45000,
            // rank 40 gives 20000 and rank 750 gives 5000; anything outside 1-1000, including 0,
            // gives 2500.
            _prizeCode = _wwwRankManager._responseData["prize"].AsInt;
            if (_prizeCode == 1) {
                _lastSumDistanceRank = _wwwRankManager._responseData["lastSumDistRank"].AsInt;
                _sumDistancePrizeValue = 0;
                if (1 <= _lastSumDistanceRank && _lastSumDistanceRank <= 3) {
                    _sumDistancePrizeValue += 45000;
                } else if (4 <= _lastSumDistanceRank && _lastSumDistanceRank <= 25) {
                    _sumDistancePrizeValue += 30000;
                } else if (26 <= _lastSumDistanceRank && _lastSumDistanceRank <= 100) {
                    _sumDistancePrizeValue += 20000;
                } else if (101 <= _lastSumDistanceRank && _lastSumDistanceRank <= 300) {
                    _sumDistancePrizeValue += 15000;
                } else if (301 <= _lastSumDistanceRank && _lastSumDistanceRank <= 500) {
                    _sumDistancePrizeValue += 10000;
                } else if (501 <= _lastSumDistanceRank && _lastSumDistanceRank <= 1000) {
                    _sumDistancePrizeValue += 5000;
                } else {
                    _sumDistancePrizeValue += 2500;
                }

                _lastDistanceRank = _wwwRankManager._responseData["lastDistRank"].AsInt;
                _distancePrizeValue = 0;
                if (1 <= _lastDistanceRank && _lastDistanceRank <= 3) {
                    _distancePrizeValue += 45000;
                } else if (4 <= _lastDistanceRank && _lastDistanceRank <= 25) {
                    _distancePrizeValue += 30000;
                } else if (26 <= _lastDistanceRank && _lastDistanceRank <= 100) {
                    _distancePrizeValue += 20000;
                } else if (101 <= _lastDistanceRank && _lastDistanceRank <= 300) {
                    _distancePrizeValue += 15000;
                } else if (301 <= _lastDistanceRank && _lastDistanceRank <= 500) {
                    _distancePrizeValue += 10000;
                } else if (501 <= _lastDistanceRank && _lastDistanceRank <= 1000) {
                    _distancePrizeValue += 5000;
                } else {
                    _distancePrizeValue += 2500;
                }

                // Opens the prize popup, which reads these values back through the public
                // properties.
                _prizeList.GetComponent<UIPrizeList>().Initalize();
            }

            _eventPrizeCode = _wwwRankManager._responseData["eventPrize"].AsInt;
            // A positive eventPrize is used as an item count in the label. Word order differs when
            // currentLanguage is "Korea". The server is then asked to clear the event prize, and
            // the items are added only in its success callback.
            if (_eventPrizeCode > 0) {
                _eventPrize.SetActive(true);
                if (Localization.instance.currentLanguage == "Korea") {
                    _eventPrizeLabel.text = Localization.instance.Get("ItemName2") + " " + 
                                            Localization.instance.Get("ItemTap") + " " + 
                                            _eventPrizeCode + Localization.instance.Get("ItemCount") + " " + Localization.instance.Get("Receive");
                } else {
                    _eventPrizeLabel.text = Localization.instance.Get("Receive") + " The " +
                                            Localization.instance.Get("ItemName2") + " " +
                                            Localization.instance.Get("ItemTap") + " " +
                                            _eventPrizeCode + Localization.instance.Get("ItemCount");
                }
                WWWRankManager.Instance.EventPrizeClearWrap(PlayerPrefs.GetString("id"), new WWWRankManager.BoolDelegate(CompleteEventPrizeClear));                
            }

        } else {
            ShowNoInternet(true);
        }
    }

    /// <summary>
    /// _prizeCode is zeroed before the server answers, so the prize popup cannot send a second
    /// claim; rubies are added only when CompletePrizeClear gets success.
    /// </summary>
    public void OnClickPrizeReceive() {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        WWWRankManager.Instance.PrizeClearWrap(PlayerPrefs.GetString("id"), new WWWRankManager.BoolDelegate(CompletePrizeClear));
        _prizeCode = 0;
    }

    /// <summary>
    /// On failure nothing is granted and _prizeCode stays 0, so no retry is offered until a later
    /// reply sets it again.
    /// </summary>
    private void CompletePrizeClear(bool state) {
        if (state == true) {
            DataManager.Instance.haveRuby.Value += _sumDistancePrizeValue;
            DataManager.Instance.haveRuby.Value += _distancePrizeValue;
        } else {
        }
    }

    /// <summary>
    /// Adds the event item count to angryModeItemCount, then zeroes _eventPrizeCode.
    /// </summary>
    private void CompleteEventPrizeClear(bool state) {
        if (state == true) {
            DataManager.Instance.angryModeItemCount.Value += _eventPrizeCode;
            _eventPrizeCode = 0;
        } else {
        }
    }

    /// <summary>
    /// Slides in from the right when the previous scene was the main menu and from the left
    /// otherwise. It then localizes the labels and reinitializes the game manager; a nonzero play
    /// count turns tutorial state off.
    /// </summary>
    void Show() {
        GameManager.Instance.m_gameState = GameManager.EGameState.Rank;
        print(UIController.Instance.m_prevUIScene);
        if (UIController.Instance.m_prevUIScene == UIController.EUIScene.MainMenu) {
            GetComponent<TweenPosition>().from = new Vector3(1000, 0, 0);
        } else {
            GetComponent<TweenPosition>().from = new Vector3(-1000, 0, 0);
        }
        GetComponent<TweenPosition>().to = new Vector3(0, 0, 0);
        GetComponent<TweenPosition>().enabled = true;
        // Reset comes before Play so the tween starts again from the new from position.
        GetComponent<TweenPosition>().Reset();
        GetComponent<TweenPosition>().Play(true);

        Localization localizeInstance = Localization.instance;
        _titleLabel.text = localizeInstance.Get("Title");
        _readyLabel.text = localizeInstance.Get("Ready");

        GameManager.Instance.Initalize();
        if (DataManager.Instance.gamePlayCount.Value != 0) {
            GameManager.Instance.isTutorialState = false;
        }

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }

    void CompleteContainsId(bool state) {
        if (state == true) {
            // Marks the id as known on the shared manager before loading the player's page.
            WWWRankManager.Instance._isContainsId = true;
            ShowMyRankTable();
        } else {
            print("NoInternet");
            ShowNoInternet(true);
        }
    }

    /// <summary>
    /// Reached when the id is not registered: shows name entry with its input focused, and its
    /// register button leads to OnClickNameInputResterButton.
    /// </summary>
    void FailedContainsId() {
        _nameInputObject.SetActive(true);
        _nameInputObject.transform.Find("Input").GetComponent<UIInput>().isSelected = true;
    }

    /// <summary>
    /// Refetches from _curIdx, which the child popup has already moved by one page.
    /// </summary>
    public void ReGetRankTable() {
        _wwwRankManager.GetRankTableWrap(_rankMode, _curIdx, _maxListLength, new WWWRankManager.BoolDelegate(CompleteGetRankTable));
    }

    public void SceneLoad(bool state = true) {
        UIController.Instance.SetLoadingProgress(1);
    }

    void Update() {
        // Escape, which Unity also reports for the Android back key, closes an open popup first;
        // only with no popup does it leave to the main menu.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (UIController.Instance.m_popup == null) {
                MainButtonClick();
            } else {
                Destroy(UIController.Instance.m_popup);
            }
        }
    }

    /// <summary>
    /// Slides out to the right, and the coroutine switches scene once the slide has had its full
    /// duration.
    /// </summary>
    void MainButtonClick() {
        GetComponent<TweenPosition>().from = new Vector3(0, 0, 0);
        GetComponent<TweenPosition>().to = new Vector3(1000, 0, 0);
        GetComponent<TweenPosition>().Reset();
        GetComponent<TweenPosition>().Play(true);
        StartCoroutine(SwitchMainScene());

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }

    IEnumerator SwitchMainScene() {
        yield return new WaitForSeconds(gameObject.GetComponent<TweenPosition>().duration);
        UIController.Instance.SwitchScene(UIController.EUIScene.MainMenu);
    }

    /// <summary>
    /// Same slide-out, but leftward, and leads to the store scene.
    /// </summary>
    void ReadyButtonClick() {
        GetComponent<TweenPosition>().from = new Vector3(0, 0, 0);
        GetComponent<TweenPosition>().to = new Vector3(-1000, 0, 0);
        GetComponent<TweenPosition>().Reset();
        GetComponent<TweenPosition>().Play(true);
        StartCoroutine(SwitchStoreScene());

        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 0.4f, 1f, 1f);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }

    IEnumerator SwitchStoreScene() {
        yield return new WaitForSeconds(gameObject.GetComponent<TweenPosition>().duration);
        UIController.Instance.SwitchScene(UIController.EUIScene.Store);
    }

    void TutorialButtonClick() {
        GetComponent<TweenPosition>().from = new Vector3(0, 0, 0);
        GetComponent<TweenPosition>().to = new Vector3(-1000, 0, 0);
        GetComponent<TweenPosition>().Reset();
        GetComponent<TweenPosition>().Play(true);
        StartCoroutine(SwitchTutorialGameScene());

        SoundManager.Instance.BGMVolume(SoundManager.EBGM.Opening, 0.4f, 1f, 1f);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Button);
    }

    IEnumerator SwitchTutorialGameScene() {
        yield return new WaitForSeconds(gameObject.GetComponent<TweenPosition>().duration);
        UIController.Instance.SwitchScene(UIController.EUIScene.Game);
        // The tutorial flag is set after the switch call, and only on this path.
        GameManager.Instance.isTutorialState = true;
    }

    /// <summary>
    /// Sends the typed name: success continues in CompleteContainsName, and failure reopens the
    /// input.
    /// </summary>
    void OnClickNameInputResterButton() {
        _wwwRankManager.ContainsNameWrap(_nameInputObject.transform.Find("Input").GetComponent<UIInput>().value, new WWWRankManager.BoolDelegate(CompleteContainsName), new WWWRankManager.VoidDelegate(FailedContainsName));
    }

    void ShowNoInternet(bool state) {
        if (state == true) {
            _noInternet.SetActive(true);
        } else {
            _noInternet.SetActive(false);
        }
    }

    void OnClickPrizeList() {
        _prizeList.GetComponent<UIPrizeList>().Initalize();
    }

    /// <summary>
    /// Reached after name entry. The reply is an array whose first element holds the rank, which is
    /// also saved to PlayerPrefs. Rank 57 gives (56)/25*25 = 50, so the page with ranks 51-75 is
    /// requested.
    /// </summary>
    private void CompleteGetMyRank(bool state) {
        if (state == true) {
            _myRank = _wwwRankManager._responseData[0]["rank"].AsInt;
            PlayerPrefs.SetInt("rank", _myRank);
            _curIdx = (_myRank - 1) / _maxListLength * _maxListLength;
            _wwwRankManager.GetRankListWrap(_rankMode, _curIdx, _maxListLength, new WWWRankManager.BoolDelegate(CompleteRankListSumDistance));
        } else {
            ShowNoInternet(true);
        }
    }

    /// <summary>
    /// Fills rows from a plain array reply. Unlike CompleteGetRankTable, it shows a rank for every
    /// returned row and writes the score text as received; it then requests the weekly count for
    /// the percent label.
    /// </summary>
    private void CompleteRankListSumDistance(bool state) {
        if (state == true) {
            if (_rankPanel == null) {
                _rankPanel = NGUITools.AddChild(gameObject, Resources.Load("NGUI UI/Prefeb/Rank Panel Manager") as GameObject);
                _rankPanel.GetComponent<RankPanelManager>().CreateRankList(_maxListLength);
            }
            RankPanelManager rankPanelManager = _rankPanel.GetComponent<RankPanelManager>();
            for (int i = 0; i < _maxListLength; i++) {
                if (i < _wwwRankManager._responseData.Count) {
                    rankPanelManager._rankUser[i].name = "User " + (i + 1);
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_lank.text = (_curIdx + 1 + i).ToString();
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_name.text = _wwwRankManager._responseData[i]["name"];
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_score.text = _wwwRankManager._responseData[i][_rankMode];
                } else {
                    rankPanelManager._rankUser[i].name = "User " + (i + 1);
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_lank.text = "-";
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_name.text = "-";
                    rankPanelManager._rankUser[i].GetComponent<LankUser>().m_score.text = "-";
                }

                if (_curIdx + i == _myRank - 1) {
                    rankPanelManager._rankUser[i].transform.Find("Sprite (bar1)").GetComponent<UISprite>().color = new Color32(255, 255, 196, 255);
                    _myScore = _wwwRankManager._responseData[i][_rankMode].AsInt;
                } else {
                    rankPanelManager._rankUser[i].transform.Find("Sprite (bar1)").GetComponent<UISprite>().color = Color.white;
                }
            }
            if (_curIdx <= _myRank - 1 && _myRank - 1 < _curIdx + _maxListLength) {
                rankPanelManager.ShowMyRankList((_myRank - 1) % _maxListLength);
            }

            _wwwRankManager.GetWeeklyActivationCountSumDistanceWrap(new WWWRankManager.BoolDelegate(CompleteGetWeeklyActivationCountSumDistance));
        } else {
            ShowNoInternet(true);
        }
    }

    /// <summary>
    /// Rank 57 of a count of 300 gives 19%. Only the sum distance labels are written, using
    /// _myScore from the highlighted row, which keeps its earlier value if the player's row was not
    /// on this page.
    /// </summary>
    private void CompleteGetWeeklyActivationCountSumDistance(bool state) {
        if (state == true) {
            print(_myRank + "th (" + _myRank + "/" + (string)_wwwRankManager._responseData["count"] + ")");
            string rate = ((int)((float)_myRank / _wwwRankManager._responseData["count"].AsFloat * 100)).ToString();
            _rankPanel.GetComponent<RankPanelManager>()._sumDistanceRankLabel.text = _myRank + "th (" + rate + "%)";
            _rankPanel.GetComponent<RankPanelManager>()._sumDistanceScoreLabel.text = _myScore.ToString() + "m";

            _wwwRankManager.GetTotalActivationCountSumDistanceWrap(new WWWRankManager.BoolDelegate(CompleteGetTotalActivationCountSumDistance));
        } else {
        }
    }

    private void CompleteGetTotalActivationCountSumDistance(bool state) {
        if (state == true) {
            // Sets the total that the child popup checks before moving to a next page.
            _totalUserCount = _wwwRankManager._responseData["count"].AsInt;
        } else {
        }
    }

    private void CompleteContainsName(bool state) {
        if (state == true) {
            _nameInputObject.SetActive(false);
            // Hides name entry and fetches the player's rank in the current mode, which starts the
            // CompleteGetMyRank chain.
            WWWRankManager.Instance.GetMyRankWrap(_rankMode.ToString(), new WWWRankManager.BoolDelegate(CompleteGetMyRank));
        } else {
            ShowNoInternet(true);
        }
    }

    private void FailedContainsName() {
        // Shows name entry again with focus so another name can be entered.
        _nameInputObject.SetActive(true);
        _nameInputObject.transform.Find("Input").GetComponent<UIInput>().isSelected = true;
    }
}
