using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The thirty record quests, done in order: when the current one's record reaches its amount,
/// its rubies are paid and the next one starts.
/// </summary>
public class QuestManager : MonoBehaviour
{
    private static QuestManager _instance;

    public const int QUEST_COUNT = 30;

    // 퀘스트 종류 (each is compared with its own best record)
    private string[] _questNames =
    {
        "DistanceQuestNew1",
        "SumDistanceQuestNew1",
        "GetRubyQuestNew1",
    };

    // First target of each kind; quest round r asks (r + 1) times it
    private int[] _questBaseAmounts = { 1000, 3000, 100 };

    [HideInInspector] public List<Quest> questList = new List<Quest>();

    // Rubies paid by the quests finished since the current run started
    [HideInInspector] public int CurQuestCompensation;

    private ProtectTypeSave m_curQuestGoingNumber;

    public static QuestManager Instance
    {
        get
        {
            return _instance;
        }
    }

    // Index of the quest in progress; lower ones are done
    public int curQuestGoingNumber
    {
        get
        {
            return m_curQuestGoingNumber.GetDisplayValue;
        }
    }

    void Awake()
    {
        _instance = this;

        m_curQuestGoingNumber = new ProtectTypeSave("curQuestGoingNumber");

        // 퀘스트 리스트에 퀘스트 등록: the three kinds in turn, targets and rewards rising each round
        for (int i = 0; i < QUEST_COUNT; i++)
        {
            int kind = i % _questNames.Length;
            int round = i / _questNames.Length;

            QuestAdd(_questNames[kind], _questBaseAmounts[kind] * (round + 1), 500 * (round + 1));
        }
    }

    private void QuestAdd(string a_attribute, int a_amount, int a_compensation)
    {
        Quest quest = new Quest();
        quest.attribute = a_attribute;
        quest.amount = a_amount;
        quest.compensation = a_compensation;
        questList.Add(quest);
    }

    void Update()
    {
        // One record may finish several quests at once
        while (curQuestGoingNumber < questList.Count
            && GetRecord(questList[curQuestGoingNumber].attribute) >= questList[curQuestGoingNumber].amount)
        {
            CompleteQuest(questList[curQuestGoingNumber]);
        }
    }

    private int GetRecord(string a_attribute)
    {
        DataManager dataManager = DataManager.Instance;

        if (a_attribute == _questNames[0])
        {
            return dataManager.highDistance.Value;
        }
        else if (a_attribute == _questNames[1])
        {
            return dataManager.highSumDistance.Value;
        }
        return dataManager.highGetRuby.Value;
    }

    private void CompleteQuest(Quest a_quest)
    {
        // StartGame clears the flag, so a new run starts its prize from 0
        if (!GameManager.Instance.m_isQuestComplete)
        {
            CurQuestCompensation = 0;
        }

        DataManager.Instance.haveRuby.Value += a_quest.compensation;
        CurQuestCompensation += a_quest.compensation;
        GameManager.Instance.m_isQuestComplete = true;

        m_curQuestGoingNumber.Value++;
    }
}
