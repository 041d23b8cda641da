/*
 * Tracks a weekly daily-attendance streak: a single lazily created instance loads the number of
 * days claimed and the date of the last claim from DataManager, or writes first-run defaults
 * there. Callers use IsCanAttendance to see whether today is still unclaimed and IsMaxAttendance
 * to see whether all seven days are taken. They call ResetAttendanceDay to start a new week and
 * Attendance to record a claim. The two public flag arrays are shared with the menu UI, which
 * fills them to mark which day can be claimed and which days are already taken.
 */
using UnityEngine;
using System;
using System.Globalization;

public class AttendanceManager {

    // 매주 최대 출석 일수
    public static readonly int MAX_ATTENDANCE_DAY = 7;

    private AttendanceData m_attendanceData;

    private static AttendanceManager _instance = null;
    /// <summary>
    /// Created and initialised on first access, so DataManager.Instance must already be usable at
    /// that point.
    /// </summary>
    public static AttendanceManager instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new AttendanceManager();
                _instance.Init();
            }
            return _instance;
        }
    }

    // button Enable
    public bool[] _buttonEnable = new bool[MAX_ATTENDANCE_DAY] ;

    /// <summary>
    /// Index 0 is day one. True marks a day already claimed, while _buttonEnable marks the day that
    /// can be claimed now.
    /// </summary>
    public bool[] _blockEnable = new bool[MAX_ATTENDANCE_DAY] ;

    private void Init()
    {
        if (DataManager.Instance._lastAttendance_dateTime.sValue==string.Empty) {
            // 처음인 경우
            m_attendanceData.attendanceDay = 0;
            // January 1 of the current year lies before any later day, so a first run can claim at
            // once. On January 1 itself the two dates are equal, so claiming waits until the next
            // day.
            m_attendanceData.lastAttendance_dateTime = new DateTime (DateTime.Now.Year, 1, 1);

            DataManager.Instance._attendanceDay.Value = m_attendanceData.attendanceDay;
            DataManager.Instance._lastAttendance_dateTime.sValue = m_attendanceData.lastAttendance_dateTime.ToString (CultureInfo.InvariantCulture);

        } else {
            // 저장 정보 불러오기
            m_attendanceData.attendanceDay = DataManager.Instance._attendanceDay.Value;
            // The date is saved and read back in the invariant culture, so a change of the
            // device's language or region keeps it readable.
            m_attendanceData.lastAttendance_dateTime = (Convert.ToDateTime (DataManager.Instance._lastAttendance_dateTime.sValue, CultureInfo.InvariantCulture));

        }

        // reset to init
        for(int i=0; i<_buttonEnable.Length; i++) {
            _buttonEnable[i] =  false;
            _blockEnable[i] = false;
        }

    }

    // 오늘 출석 가능한지 확인
    public bool IsCanAttendance()
    {
        // Both sides are midnight values. Example: a last claim on the 10th gives false on the
        // 10th and true on the 11th. A stored date later than today also gives false.
        if (m_attendanceData.lastAttendance_dateTime == new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)) {
            return false;
        }
        return m_attendanceData.lastAttendance_dateTime < new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
    }

    // 현재 출석 일수가 일주일에 최대 출석 일수인지 확인
    public bool IsMaxAttendance()
    {
        return m_attendanceData.attendanceDay == MAX_ATTENDANCE_DAY;
    }

    public void ResetAttendanceDay()
    {
        m_attendanceData.attendanceDay = 0;
        DataManager.Instance._attendanceDay.Value = m_attendanceData.attendanceDay;
        // This method only ever raises the week flag from 0 to 1.
        if (DataManager.Instance._oneWeeked.Value == 0)
        {
            DataManager.Instance._oneWeeked.Value = 1;
        }
    }

    public int GetAttendanceDay()
    {
        return m_attendanceData.attendanceDay;
    }

    // 출석
    public void Attendance(int day)
    {
        // Allows at most one claim per calendar day. The stored value becomes the count of days
        // taken: Attendance(3) stores 3, so the menu next offers index 3, which is day four.
        if(!IsCanAttendance())
        {
            return;
        }

        m_attendanceData.attendanceDay = DataManager.Instance._attendanceDay.Value;
        m_attendanceData.lastAttendance_dateTime = (Convert.ToDateTime (DataManager.Instance._lastAttendance_dateTime.sValue, CultureInfo.InvariantCulture));

        // set attendance day
        m_attendanceData.attendanceDay = day;

        // set today day 12 a.m
        m_attendanceData.lastAttendance_dateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

        //save
        DataManager.Instance._attendanceDay.Value = m_attendanceData.attendanceDay;
        DataManager.Instance._lastAttendance_dateTime.sValue = m_attendanceData.lastAttendance_dateTime.ToString(CultureInfo.InvariantCulture);
    }
}
