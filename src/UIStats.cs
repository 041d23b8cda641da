/*
 * Fills a stats panel's rows with localized names and formatted high-score values. Awake caches
 * each row's name and count labels in two arrays that share the stats index. StatTapClick then
 * hides the social buttons and writes text into each row, choosing the stat by row index.
 */
using UnityEngine;

public class UIStats : MonoBehaviour {

    public GameObject[] stats;

    public GameObject gameCenter;
    public GameObject facebookLank;
    public GameObject facebookFeed;
    public GameObject facebookRequest;

    private UILabel[] nameLabels;
    private UILabel[] countLabels;

    private string nameText;
    private string countText;

    private Localization localization;

    /// <summary>
    /// The enum values are used as row indexes, so the stats array must list cumulative distance
    /// first, then longest distance, then most AP.
    /// </summary>
    private enum EStats
    {
        CumulativeDist,
        LongestDist,
        MostAP
    }

    void Awake()
    {
        nameLabels = new UILabel[stats.Length];
        countLabels = new UILabel[stats.Length];

        for ( int i=0; i<stats.Length; ++i )
        {
            // Each stats object needs children named exactly "Name Label" and "Count Label";
            // Transform.Find returns null otherwise.
            nameLabels[i] = stats[i].transform.Find( "Name Label" ).GetComponent<UILabel>();
            countLabels[i] = stats[i].transform.Find( "Count Label" ).GetComponent<UILabel>();
        }
        localization = Localization.instance;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    private void StatTapClick()
    {
        // The social buttons are hidden so only the stats rows remain visible.
        NGUITools.SetActive( gameCenter, false );
        NGUITools.SetActive( facebookLank, false );
        NGUITools.SetActive( facebookFeed, false );
        NGUITools.SetActive( facebookRequest, false );

        for ( int i=0; i<stats.Length; ++i )
        {
            if ( i == (int)EStats.CumulativeDist )
            {
                nameText = localization.Get( "CumulativeDist" );
                // "{0:#,0}" adds group separators with no decimals, so 1234567 shows as 1,234,567
                // in an English culture.
                countText = string.Format( "{0:#,0}", DataManager.Instance.highSumDistance.GetDisplayValue );
            }
            else if ( i == (int)EStats.LongestDist )
            {
                nameText = localization.Get( "LongestDist" );
                countText = string.Format( "{0:#,0}", DataManager.Instance.highDistance.GetDisplayValue );
            }
            else if (i == (int)EStats.MostAP)
            {
                nameText = localization.Get("MostAP");
                countText = string.Format("{0:#,0}", DataManager.Instance.highGetRuby.GetDisplayValue);
            }

            nameLabels[i].text = nameText;
            countLabels[i].text = countText;
        }

    }

    private void GameCenterClick()
    {
    }
}
