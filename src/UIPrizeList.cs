/*
 * Shows last period's ranks and prize amounts, all read from the UIRankPanelManager that computes
 * them, and lets the player claim the prize. Initalize activates the popup and fills it. The OK
 * button claims through the manager when PrizeCode is 1, then hides the popup.
 */
using UnityEngine;

public class UIPrizeList : MonoBehaviour {
    [SerializeField] private UIRankPanelManager _uiRankPanelManager;
    [SerializeField] private UILabel _sumDistanceRankLabel;
    [SerializeField] private UILabel _distanceRankLabel;
    [SerializeField] private UILabel _sumDistancePrizeLabel;
    [SerializeField] private UILabel _distancePrizeLabel;
    [SerializeField] private UILabel _okButtonLabel;

    // Use this for initialization
    void Start() {
    }

    /// <summary>
    /// The labels read values the manager sets only from a reply with prize 1, so calling this at
    /// other times shows whatever was stored last.
    /// </summary>
    public void Initalize() {
        gameObject.SetActive(true);
        _sumDistanceRankLabel.text = Localization.instance.Get("Sum Distance") + " : Top " + _uiRankPanelManager.LastSumDistanceRank;
        _distanceRankLabel.text = Localization.instance.Get("Hight Distance") + " : Top " + _uiRankPanelManager.LastDistanceRank;
        _sumDistancePrizeLabel.text = Localization.instance.Get("Prize") + " " + _uiRankPanelManager.SumDistancePrizeValue;
        _distancePrizeLabel.text = Localization.instance.Get("Prize") + " " + _uiRankPanelManager.DistancePrizeValue;

        // Code 1 means a prize is pending, so the button reads as a claim instead of a plain
        // dismissal.
        if (_uiRankPanelManager.PrizeCode == 1) {
            _okButtonLabel.text = Localization.instance.Get("ReceivePrize");
        } else {
            _okButtonLabel.text = Localization.instance.Get("Ok");
        }
    }

    // Update is called once per frame
    void Update() {

    }

    public void OnClickOKButton() {
        // OnClickPrizeReceive sets PrizeCode to 0, so opening this popup again shows Ok and cannot
        // claim a second time.
        if (_uiRankPanelManager.PrizeCode == 1) {
            _uiRankPanelManager.OnClickPrizeReceive();
        }

        gameObject.SetActive(false);
    }
}
