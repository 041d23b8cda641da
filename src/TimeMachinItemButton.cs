/*
 * Every frame, toggles the time machine button's blocking overlay and shows the item count in its
 * label.
 */
using UnityEngine;

public class TimeMachinItemButton : MonoBehaviour {

    public GameObject blcok;
    public UILabel countLabel;

    private DataManager dataManager;

    // Use this for initialization
    void Start () {
        this.dataManager = DataManager.Instance;
    }
    
    // Update is called once per frame
    void Update () {
        // The overlay is hidden only in the eFly state with a positive item count, so a count of
        // zero keeps it blocked.
        if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly && dataManager.timeMachineItemCount.Value > 0)
        {
            this.blcok.SetActive(false);
        }
        else
        {
            this.blcok.SetActive(true);
        }

        countLabel.text = dataManager.timeMachineItemCount.GetDisplayValue.ToString();

    }
}
