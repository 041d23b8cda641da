/*
 * Client for a ranking server: each public ...Wrap method starts a coroutine that posts a WWWForm
 * to one PHP endpoint, with the "select" field naming the server operation. The coroutines share
 * the _www request field, which Update watches to show the loading indicator. They also share
 * _responseData, which holds the latest parsed reply for callers to read. Results come back
 * through a BoolDelegate: false on a transport error or timeout, true once a reply arrives; the id
 * and name checks also take a failed callback. The player id saved in PlayerPrefs under "id" ties
 * the calls together.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections;

public class WWWRankManager : MonoBehaviour
{
    private readonly string scorePHP = "http://scores.example/score.php";

    /// <summary>
    /// Set in Awake, so it stays null until this component has awoken; a later instance's Awake
    /// replaces it.
    /// </summary>
    private static WWWRankManager _instance;
    public static WWWRankManager Instance { get { return _instance; } }

    [SerializeField]
    private GameObject _wwwLoading;

    public delegate void BoolDelegate(bool state);
    public delegate void VoidDelegate();

    /// <summary>
    /// Shared by all coroutines, which assign it when they send and usually clear it when done;
    /// Update reads it each frame.
    /// </summary>
    public WWW _www;
    public bool _isContainsId;
    /// <summary>
    /// Latest parsed reply. Most calls store the "data" part, while GetRankTable, PrizeClear and
    /// EventPrizeClear store the whole document.
    /// </summary>
    public JSONNode _responseData;

    /// <summary>
    /// Start index of the most recent GetRankList request, recorded before it is sent.
    /// </summary>
    public int _getRankListIndex;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Hidden at start; it appears only once a request is in flight.
    /// </summary>
    void Start()
    {
        _wwwLoading.SetActive(false);
    }

    /// <summary>
    /// When _www is null the indicator is left as it is, which is why the coroutines hide it
    /// explicitly.
    /// </summary>
    void Update()
    {
        if (_www != null)
        {
            if (!_www.isDone)   _wwwLoading.SetActive(true);
            else _wwwLoading.SetActive(false);
        }
    }

    /// <summary>
    /// Each Wrap method only starts its coroutine, so it returns at once and results arrive later
    /// through the callbacks.
    /// </summary>
    public void ContainsIdWrap(string id, BoolDelegate complete = null, VoidDelegate failed = null)
    {
        StartCoroutine(ContainsId(id, complete, failed));
    }

    public void ContainsNameWrap(string name, BoolDelegate complete = null, VoidDelegate failed = null)
    {
        StartCoroutine(ContainsName(name, complete, failed));
    }

    public void RegisterScoreWrap(string id, string name, int sumDistance, int distance, BoolDelegate complete = null)
    {
        StartCoroutine(RegisterScore(id, name, sumDistance, distance, complete));
    }

    public void RegisterWrap(string id, string name, int sumDistance, int distance, BoolDelegate complete = null)
    {
        StartCoroutine(Register(id, name, sumDistance, distance, complete));
    }

    public void UpdateScoreWrap(string id, int sumDistance, int distance, BoolDelegate complete = null)
    {
        StartCoroutine(UpdateScore(id, sumDistance, distance, complete));
    }

    public void GetRankTableWrap(string mode, int idx, int len, BoolDelegate complete = null)
    {
        StartCoroutine(GetRankTable(mode, idx, len, complete));
    }

    public void PrizeClearWrap(string id, BoolDelegate complete = null)
    {
        StartCoroutine(PrizeClear(id, complete));
    }

    public void EventPrizeClearWrap(string id, BoolDelegate complete = null)
    {
        StartCoroutine(EventPrizeClear(id, complete));
    }

    public void GetRankListWrap(string mode, int idx, int len, BoolDelegate complete = null)
    {
        StartCoroutine(GetRankList(mode, idx, len, complete));
    }

    public void GetMyRankWrap(string mode, BoolDelegate complete = null)
    {
        StartCoroutine(GetMyRank(mode, complete));
    }

    public void GetWeeklyActivationCountSumDistanceWrap(BoolDelegate complete = null)
    {
        StartCoroutine(GetWeeklyActivationCountSumDistance(complete));
    }

    public void GetTotalActivationCountSumDistanceWrap(BoolDelegate complete = null)
    {
        StartCoroutine(GetTotalActivationCountSumDistance(complete));
    }

    /// <summary>
    /// Asks the server about an id. If the reply's data[0].contains is true, the id is saved to
    /// PlayerPrefs and failed is called; otherwise complete(true) is called. A 5 s timeout or a
    /// transport error calls complete(false).
    /// </summary>
    private IEnumerator ContainsId(string id, BoolDelegate complete = null, VoidDelegate failed = null)
    {
        print("ID : " + id);

        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "ContainsId");
        wForm.AddField("id", id);

        print("UnityTest : id : " + id);
        _www = new WWW(scorePHP, wForm);

        // Timeout: deltaTime is added each frame until it reaches 5 s, which is about 150 frames
        // at 30 fps. Time.deltaTime follows Time.timeScale, so with a time scale of 0 this timer
        // does not advance.
        float time = 0;
        while (!_www.isDone)
        {
            time += Time.deltaTime;
            if (time >= 5f)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                if (complete != null) complete.Invoke(false);

                // StopAllCoroutines stops every coroutine on this component, including other
                // requests in progress.
                StopAllCoroutines();
                break;
            }

            yield return 0;
        }

        // Yielding the WWW waits until it finishes; after the loop it is already done.
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);
            print("UnityTest : error : " + _www.error);
            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(false);
        }
        else
        {
		    _responseData = JSON.Parse(_www.text)["data"];
            // When contains is true, _www is disposed only if failed is given. Otherwise it stays
            // set and, being done, Update keeps the indicator hidden; the same holds for complete
            // below.
            if (_responseData[0]["contains"].AsBool)
            {
                print("No Id");
                PlayerPrefs.SetString("id", id);

                if (failed != null)
                {
                    _www.Dispose();
                    _www = null;

                    _wwwLoading.SetActive(false);

                    failed.Invoke();
                }
            }
            else
            {
                 print("Complete");

                if (complete != null)
                {
                    _www.Dispose();
                    _www = null;

                    _wwwLoading.SetActive(false);

                    complete.Invoke(true);
                }
            }
         }
    }

    /// <summary>
    /// Checks a name. When data[0].contains is true, the player is registered under the id saved by
    /// ContainsId, using the weekly high distances from DataManager, and complete reports the
    /// registration result. Otherwise failed is called. No timeout is applied here.
    /// </summary>
    private IEnumerator ContainsName(string name, BoolDelegate complete = null, VoidDelegate failed = null)
    {
        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "ContainsName");
        wForm.AddField("name", name);

        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);
            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(false);
        }
        else
        {
		    _responseData = JSON.Parse(_www.text)["data"];

            print(_responseData[0]["contains"].AsBool);
            
            if (_responseData[0]["contains"].AsBool)
            {
                // _www is cleared before RegisterWrap because Register assigns its own request to
                // the same field.
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                RegisterWrap(PlayerPrefs.GetString("id"), name, DataManager.Instance._weeklyHighSumDistance.Value, DataManager.Instance._weeklyHighDistance.Value, complete);
            }
            else
            {
                print("Try Input");

                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                if (failed != null) failed.Invoke();
            }
        }
    }

    /// <summary>
    /// Sends the id, name and both distances. complete(true) means only that a reply came back
    /// without a transport error; the "execute" field is printed, not checked.
    /// </summary>
    private IEnumerator RegisterScore(string id, string name, int sumDistance, int distance, BoolDelegate complete = null)
    {
        print("RegisterScore");

        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "RegisterScore");
        wForm.AddField("id", id);
        wForm.AddField("name", name);
        wForm.AddField("sumDistance", sumDistance);
        wForm.AddField("distance", distance);

        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);
            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(false);
        }
        else
        {
		    _responseData = JSON.Parse(_www.text)["data"];

            print(_responseData[0]["execute"]);

            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(true);
        }
    }

    /// <summary>
    /// Works like RegisterScore but uses the "Register" operation and adds fixed os and version
    /// fields to the form.
    /// </summary>
    private IEnumerator Register (string id, string name, int sumDistance, int distance, BoolDelegate complete = null)
    {
        print("Register");

        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "Register");
        wForm.AddField("os", "Android");
        wForm.AddField("version", "1.3.6");
        wForm.AddField("id", id);
        wForm.AddField("name", name);
        wForm.AddField("sumDistance", sumDistance);
        wForm.AddField("distance", distance);

        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);
            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(false);
        }
        else
        {
		    _responseData = JSON.Parse(_www.text)["data"];

            print(_responseData[0]["execute"]);

            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(true);
        }
    }

    /// <summary>
    /// Sends new distances for an id, with the same 5 s frame-time timeout as ContainsId, which
    /// also stops all other coroutines on this component.
    /// </summary>
    private IEnumerator UpdateScore(string id, int sumDistance, int distance, BoolDelegate complete = null)
    {
        print("UpdateScore");

        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "UpdateScore");
        wForm.AddField("id", id);
        wForm.AddField("sumDistance", sumDistance);
        wForm.AddField("distance", distance);

        _www = new WWW(scorePHP, wForm);

        float time = 0;
        while (!_www.isDone)
        {
            time += Time.deltaTime;
            if (time >= 5f)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                if (complete != null) complete.Invoke(false);

                StopAllCoroutines();
                break;
            }

            yield return 0;
        }

        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);
            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(false);
        }
        else
        {
		    _responseData = JSON.Parse(_www.text)["data"];

            print(_responseData[0]["execute"]);

            _www.Dispose();
            _www = null;

            _wwwLoading.SetActive(false);

            if (complete != null) complete.Invoke(true);
        }
    }

    /// <summary>
    /// Requests len entries starting at idx for a mode, together with the saved id, and stores the
    /// whole parsed reply rather than just "data".
    /// </summary>
    private IEnumerator GetRankTable(string mode, int idx, int len, BoolDelegate complete = null)
    {
        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "GetRankTable");
        wForm.AddField("id", PlayerPrefs.GetString("id"));
        wForm.AddField("mode", mode);
        wForm.AddField("idx", idx); 
        wForm.AddField("len", len);
        
        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);

            // Here and in the later requests, _www is disposed and cleared only inside the
            // callback branch. With no callback it stays set but done, so Update keeps the
            // indicator hidden.
            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(false);
            }
        }
        else
        {
            _responseData = JSON.Parse(_www.text);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(true);
            }
        }
    }

    /// <summary>
    /// Posts the id saved in PlayerPrefs with the "PrizeClear" operation and stores the whole
    /// parsed reply.
    /// </summary>
    private IEnumerator PrizeClear(string id, BoolDelegate complete = null)
    {
        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "PrizeClear");
        wForm.AddField("id", PlayerPrefs.GetString("id"));
        
        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(false);
            }
        }
        else
        {
            _responseData = JSON.Parse(_www.text);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(true);
            }
        }  
    }

    /// <summary>
    /// Same as PrizeClear but with the "EventPrizeClear" operation.
    /// </summary>
    private IEnumerator EventPrizeClear(string id, BoolDelegate complete = null)
    {
        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "EventPrizeClear");
        wForm.AddField("id", PlayerPrefs.GetString("id"));
        
        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(false);
            }
        }
        else
        {
            _responseData = JSON.Parse(_www.text);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(true);
            }
        }  
    }

    /// <summary>
    /// Requests a page of len entries from idx for a mode and keeps the "data" part of the reply.
    /// _getRankListIndex is set before sending so callbacks can tell which page the data belongs
    /// to.
    /// </summary>
    private IEnumerator GetRankList(string mode, int idx, int len, BoolDelegate complete)
    {
        _getRankListIndex = idx;

        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "GetRankList");
        wForm.AddField("mode", mode);
		wForm.AddField("idx", idx); 
		wForm.AddField("len", len);

        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(false);
            }
        }
        else
        {
            print("LaoingComplete");
            _responseData = JSON.Parse(_www.text)["data"];

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(true);
            }
        }
    }

    /// <summary>
    /// Sends the saved id and mode under the "GetRank" operation. The reply is parsed only when
    /// complete is given, so without a callback _responseData keeps its previous value.
    /// </summary>
    private IEnumerator GetMyRank(string mode, BoolDelegate complete = null)
    {
        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "GetRank");
        wForm.AddField("id", PlayerPrefs.GetString("id"));
        wForm.AddField("mode", mode);

        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(false);
            }
        }
        else
        {
            if (complete != null)
            {
                _responseData = JSON.Parse(_www.text)["data"];

                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(true);
            }
        }
    }

    /// <summary>
    /// Sends nothing beyond the operation name; like GetMyRank, it parses the reply only when a
    /// callback is given.
    /// </summary>
    private IEnumerator GetWeeklyActivationCountSumDistance(BoolDelegate complete = null)
    {
        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "GetWeeklyActivationCountSumDistance");

        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(false);
            }
        }
        else
        {
            if (complete != null)
            {
                _responseData = JSON.Parse(_www.text)["data"];

                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(true);
            }
        }
    }

    /// <summary>
    /// Counterpart of the weekly query for the total figures, with the same callback-only parsing.
    /// </summary>
    private IEnumerator GetTotalActivationCountSumDistance(BoolDelegate complete = null)
    {
        WWWForm wForm = new WWWForm();

        wForm.AddField("select", "GetTotalActivationCountSumDistance");

        _www = new WWW(scorePHP, wForm);
        yield return _www;

        if (!string.IsNullOrEmpty(_www.error))
        {
            print(_www.error);

            if (complete != null)
            {
                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(false);
            }
        }
        else
        {
            if (complete != null)
            {
                _responseData = JSON.Parse(_www.text)["data"];

                _www.Dispose();
                _www = null;

                _wwwLoading.SetActive(false);

                complete.Invoke(true);
            }
        }
    }
 }
