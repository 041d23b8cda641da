/*
 * Drives one ranking popup: it builds a fixed column of user rows, watches how far the list is
 * dragged past its ends, and refreshes a countdown label once per second. The UIRankPanelManager
 * on the parent spawns it, fills its labels and _rankUser rows, and sets _remainingTime and
 * _startRemainingTime from each server reply. When the list is pulled more than _limitOverScroll
 * past the top or bottom, Update moves the parent's _curIdx by one page and asks it to refetch.
 * _isResetRank then blocks further page moves and keeps dragging disabled until the shared
 * WWWRankManager._www request is done, after which the list returns to its start.
 */
using UnityEngine;

public class RankPanelManager : MonoBehaviour {
    [SerializeField] public UILabel _sumDistanceRankLabel;
    [SerializeField] public UILabel _sumDistanceScoreLabel;
    [SerializeField] public UILabel _distacneRankLabel;
    [SerializeField] public UILabel _distanceScoreLabel;
    [SerializeField] public UILabel _remainingTimeLabel;
    [SerializeField] private UIToggle _sumDistanceRankToggle;
    [SerializeField] private UIToggle _hightDistanceRankToggle;
    /// <summary>
    /// Rows made by CreateRankList; the parent writes into them by index up to its _maxListLength,
    /// so the array must be at least that long.
    /// </summary>
    [HideInInspector] public GameObject[] _rankUser;
    /// <summary>
    /// Countdown in seconds as sent by the server; _startRemainingTime is the Time.time when it
    /// arrived, so the displayed value is this minus the seconds elapsed since then.
    /// </summary>
    [HideInInspector] public int _remainingTime;
    [HideInInspector] public float _startRemainingTime;

    /// <summary>
    /// Set when a page change is requested, so the following frames, while the list is still
    /// over-scrolled, do not step _curIdx again; cleared once the request completes.
    /// </summary>
    private bool _isResetRank = false;
    private WWWRankManager _wwwRankManager;
    private UIRankPanelManager _uiRankPanelManager;
    private GameObject _rankGridPanelObject;
    private UIPanel _rankGridPanel;
    private UIDraggablePanel _rankGridDraggablePanel;
    /// <summary>
    /// Vertical spacing between rows, used both for row layout and for scroll targets.
    /// </summary>
    private readonly int _listHeihgt = 44;
    private readonly int _limitOverScroll = 70;

    void Awake() {
        _wwwRankManager = WWWRankManager.Instance;
    }

    // Use this for initialization
    void Start() {
        // Assumes this popup is a direct child of the UIRankPanelManager, which is where that
        // class spawns it.
        _uiRankPanelManager = transform.parent.GetComponent<UIRankPanelManager>();

        _rankGridPanelObject = transform.Find("Rank Left").Find("Lank Grid Panel").gameObject;
        _rankGridPanel = _rankGridPanelObject.GetComponent<UIPanel>();
        _rankGridDraggablePanel = _rankGridPanelObject.GetComponent<UIDraggablePanel>();

        _sumDistanceRankToggle.value = true;

        // Runs the countdown at once and then every second; the method is looked up by its name
        // string.
        InvokeRepeating("CalcuRemainingTime", 0f, 1f);
    }

    // Update is called once per frame
    void Update() {
        // The code treats a y beyond +_limitOverScroll as a pull past the top (previous page) and
        // below -_limitOverScroll as a pull past the bottom (next page).
        Vector2 offset = _rankGridPanel.CalculateConstrainOffset(_rankGridDraggablePanel.bounds.min, _rankGridDraggablePanel.bounds.max);

        // Going back needs _curIdx > 0. For example, with _curIdx 25 and a page size of 25, it
        // becomes 0.
        if (offset.y > _limitOverScroll && _isResetRank == false && _uiRankPanelManager._curIdx > 0) {
            _uiRankPanelManager._curIdx -= _uiRankPanelManager._maxListLength;
            transform.parent.GetComponent<UIRankPanelManager>().ReGetRankTable();
            _isResetRank = true;
        } else if (offset.y < -_limitOverScroll && _isResetRank == false && _uiRankPanelManager._totalUserCount > _uiRankPanelManager._curIdx + _uiRankPanelManager._maxListLength) {
            _uiRankPanelManager._curIdx += _uiRankPanelManager._maxListLength;
            transform.parent.GetComponent<UIRankPanelManager>().ReGetRankTable();
            _isResetRank = true;
        }

        // While the request is pending, dragging is off so no second shift can start; once it is
        // done, the list goes back to its start position and dragging resumes.
        if (_isResetRank == true && _wwwRankManager._www != null) {
            if (_wwwRankManager._www.isDone == false) {
                _rankGridDraggablePanel.enabled = false;
            } else {
                _rankGridDraggablePanel.ResetPosition();
                _rankGridDraggablePanel.enabled = true;
                _isResetRank = false;
            }
        }
    }

    private void CalcuRemainingTime() {
        // Elapsed time is truncated before subtracting. For example, 90061 with 1.7 s elapsed
        // gives 90060.
        int remainingTime = _remainingTime - (int)(Time.time - _startRemainingTime);

        // 90061 seconds splits into 1 day, 1 hour, 1 minute and 1 second, shown as 1, the
        // localized Days text, then 01:01:01; each time part is zero-padded below 10.
        int remainingDay = remainingTime / 86400;
        int remainder = remainingTime % 86400;
        int remainingHour = remainder / 3600;
        remainder = remainder % 3600;
        int remainingMinute = remainder / 60;
        remainder = remainder % 60;
        int remainingSecond = remainder;

        string str = string.Empty;
        str += remainingDay + " " + Localization.instance.Get("Days") + " ";
        str += remainingHour >= 10 ? remainingHour.ToString() : "0" + remainingHour.ToString();
        str += ":";
        str += remainingMinute >= 10 ? remainingMinute.ToString() : "0" + remainingMinute.ToString();
        str += ":";
        str += remainingSecond >= 10 ? remainingSecond.ToString() : "0" + remainingSecond.ToString();


        _remainingTimeLabel.text = str;
    }

    void CloseButtonClick() {
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.UIClick);
        // Destroys the whole popup; the parent's reference then compares equal to null, so its
        // next successful load spawns a new one.
        Destroy(gameObject);
    }

    /// <summary>
    /// Each row is offset downward from the prefab's local position by _listHeihgt times its index,
    /// so row 3 sits 132 units below row 0.
    /// </summary>
    public void CreateRankList(int length) {
        _rankUser = new GameObject[length];
        for (int i = 0; i < _rankUser.Length; i++) {
            _rankUser[i] = NGUITools.AddChild(GameObject.Find("Lank User Grid"), Resources.Load("NGUI UI/Prefeb/Lank User1") as GameObject);
            _rankUser[i].transform.localPosition -= new Vector3(0, _listHeihgt * i, 0);
        }
    }

    /// <summary>
    /// Converts an in-page row index into a scroll offset. Idx 5 gives (5-2)*44 = 132; idx 0 or 1
    /// clamps to 0, and any idx above 22 clamps to 880.
    /// </summary>
    public void ShowMyRankList(int idx) {
        int height = (idx - 2) * _listHeihgt;
        if (height < 0) {
            height = 0;
        } else if (height > _listHeihgt * 20) {
            height = _listHeihgt * 20;
        }

        // Start may not have cached the panel yet when the parent fills a popup it spawned in the
        // same frame, so the panel is looked up by path.
        if (_rankGridPanelObject == null) {
            SpringPanel.Begin(transform.Find("Rank Left").Find("Lank Grid Panel").gameObject, new Vector3(0f, height, 0f), 100f);
        } else {
            SpringPanel.Begin(_rankGridPanelObject, new Vector3(0f, height, 0f), 100f);
        }
    }

    void OnClickMyRankButton() {
        _uiRankPanelManager.ShowMyRankTable();
    }

    void OnClickTopRankButton() {
        _uiRankPanelManager.ShowTopRankTable();
    }

    /// <summary>
    /// Acts only when the mode actually changes, so repeated taps do not refetch. The toggle is
    /// forced on and the parent reloads the player's page in the new mode.
    /// </summary>
    void OnClickHightDistancRankToggle() {
        if (_uiRankPanelManager._rankMode != _uiRankPanelManager._distanceMode) {
            _hightDistanceRankToggle.value = true;
            _uiRankPanelManager._rankMode = _uiRankPanelManager._distanceMode;
            _uiRankPanelManager.ShowMyRankTable();
        }
    }

    void OnClickSumDistanceRankToggle() {
        if (_uiRankPanelManager._rankMode != _uiRankPanelManager._sumDistanceMode) {
            _sumDistanceRankToggle.value = true;
            _uiRankPanelManager._rankMode = _uiRankPanelManager._sumDistanceMode;
            _uiRankPanelManager.ShowMyRankTable();
        }
    }
}
