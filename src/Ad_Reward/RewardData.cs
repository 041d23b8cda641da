using System;
using UnityEngine;

namespace Ad_Reward
{
    //리워드 광고의 데이터를 담당할 구조체
    //남은 쿨 타임 같은 것들을 관리한다.
    internal struct RewardData
    {
        /// <summary>
        /// 퀘스트로 받는 보상인지
        /// </summary>
        public bool b_isQuestReward;

        /// <summary>
        /// 보여줄수 있는지
        /// </summary>
        public bool b_canShow;

        public const float COOLTIME = 0;

        public float remainTimeUntilCanShow;

        public DateTime lastWatch_dateTime;

        //여기에서 받은 시간을 가지고 남은 시간 비율을 구한다.
        public float GetRemainTimeRate()
        {
            // With COOLTIME at 0 this always returns 1, and the check keeps the division below
            // from running with a zero divisor.
            if(COOLTIME.Equals(0.0f))
            {
                return 1.0f;
            }
            //비율을 구한다.
            return (remainTimeUntilCanShow)/(COOLTIME);
        }


        //이것으로 남은 시간을 구할수 있다.
        public string GetRemainTimeUntilCanShow()
        {
            // lastWatch_dateTime is treated as the moment showing becomes allowed: a positive
            // elapsed time means that moment has passed. Example: set 90 seconds ahead, it yields
            // 90 remaining and returns "01:30".
            TimeSpan startTimespan = DateTime.Now - lastWatch_dateTime;
            if (startTimespan.TotalSeconds > 0)
            {
                // This method only ever sets b_canShow to true, never back to false.
                b_canShow = true;
                remainTimeUntilCanShow = 0;
            }
            else
            {
                remainTimeUntilCanShow = (float)-startTimespan.TotalSeconds;

            }
            // The cast drops fractional seconds, so 90.7 seconds shows as "01:30".
            TimeSpan remainTimespan = new TimeSpan(0, 0, (int)remainTimeUntilCanShow);
            return $"{remainTimespan.Minutes:00}:{remainTimespan.Seconds:00}";
        }

    }
}
