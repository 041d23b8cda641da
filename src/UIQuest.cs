/*
 * Rebuilds the quest list every frame. For each of QuestManager.QUEST_COUNT quests, it finds the
 * child "Quest{i}" under questParent and sets that child's "Label" text and "check" toggle. A
 * quest with an index below curQuestGoingNumber counts as done, showing amount / amount with its
 * check on. The rest show the player's best from DataManager against the goal, with the check off.
 */
using UnityEngine;

public class UIQuest : MonoBehaviour
{
    public GameObject questParent;
    private Transform questParentTransform;

    private DataManager dataManager;
    private QuestManager questManager;

    private string quest;
    private string questName;

    // Use this for initialization
    void Start()
    {
        // Update uses these cached references, so Start must have run first.
        questParentTransform = questParent.transform;

        dataManager = DataManager.Instance;
        questManager = QuestManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < QuestManager.QUEST_COUNT; i++)
        {
            // The quest's attribute doubles as its localization key.
            quest = Localization.instance.Get(questManager.questList[i].attribute) + " ( ";

            questName = "Quest" + i;
            
            // With curQuestGoingNumber at 2, quests 0 and 1 show as done. A DistanceQuestNew1
            // quest 2 with amount 500 and a best of 320 shows "( 320 / 500 )".
            if (i < questManager.curQuestGoingNumber)
            {
                if (questManager.questList[i].attribute == "DistanceQuestNew1")
                {
                    quest += questManager.questList[i].amount + " / " + questManager.questList[i].amount;
                }
                else if (questManager.questList[i].attribute == "SumDistanceQuestNew1")
                {
                    quest += questManager.questList[i].amount + " / " + questManager.questList[i].amount;
                }
                else if (questManager.questList[i].attribute == "GetRubyQuestNew1")
                {
                    quest += questManager.questList[i].amount + " / " + questManager.questList[i].amount;
                }
                
                questParentTransform.Find(questName).transform.Find("check").GetComponent<UIToggle>().value = true;
            }
            else
            {
                // Only the three known attributes add numbers; any other attribute leaves empty
                // parentheses.
                if (questManager.questList[i].attribute == "DistanceQuestNew1")
                {
                    quest += dataManager.highDistance.GetDisplayValue + " / " + questManager.questList[i].amount;
                }
                else if (questManager.questList[i].attribute == "SumDistanceQuestNew1")
                {
                    quest += dataManager.highSumDistance.GetDisplayValue + " / " + questManager.questList[i].amount;
                }
                else if (questManager.questList[i].attribute == "GetRubyQuestNew1")
                {
                    quest += dataManager.highGetRuby.GetDisplayValue + " / " + questManager.questList[i].amount;
                }
                
                questParentTransform.Find(questName).transform.Find("check").GetComponent<UIToggle>().value = false;
            }

            quest += " )";

            // Each child must contain "Label" and "check" objects, or Find returns null here.
            questParentTransform.Find(questName).transform.Find("Label").GetComponent<UILabel>().text = quest;
        }
    }
}
