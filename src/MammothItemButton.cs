/*
 * Every frame, blocks or unblocks the mammoth power-up button and shows the remaining item count,
 * reading state from three singletons.
 */
using UnityEngine;

public class MammothItemButton : MonoBehaviour {

    public GameObject blcok;
    public UILabel countLabel;

    private GameManager gameManager;
    private DataManager dataManager;

	// Use this for initialization
	void Start () {
        this.gameManager = GameManager.Instance;
        this.dataManager = DataManager.Instance;
	}
	
	// Update is called once per frame
	void Update () {
        // Unblocked only while in eFly, when GameManager allows the power-up, an item is held and
        // the skill level is above zero.
        if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly 
            && gameManager.m_canUsingMammothPowerUpItem 
            && dataManager.mammothPowerUpItemCount.Value > 0
            && dataManager.mammothSkillLevel.Value > 0)
        {
            blcok.SetActive(false);
        }
        else
        {
            blcok.SetActive(true);
        }
        countLabel.text = dataManager.mammothPowerUpItemCount.GetDisplayValue.ToString();
    }
}
