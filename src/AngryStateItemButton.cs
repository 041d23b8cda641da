/*
 * Every frame, toggles a blocking overlay on the angry-mode item button and copies the item count
 * into its label.
 */
using UnityEngine;

public class AngryStateItemButton : MonoBehaviour {

    public GameObject blcok;
    public UILabel countLabel;

    private DataManager dataManager;
    private GameManager gameManager;

	// Use this for initialization
	void Start () {
        dataManager = DataManager.Instance;
        gameManager = GameManager.Instance;
	}
	
	// Update is called once per frame
	void Update () {
        // The overlay hides only when angry mode is off, an item remains and the punch is not in
        // eSlow.
        if (!gameManager.m_isAngryBABA && dataManager.angryModeItemCount.Value > 0 && PunchManager.Instance.m_collisionState != PunchManager.ECollisionState.eSlow)
        {
            this.blcok.SetActive(false);
        }
        else
        {
            this.blcok.SetActive(true);
        }

        countLabel.text = dataManager.angryModeItemCount.GetDisplayValue.ToString();
    }
}
