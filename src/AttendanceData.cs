using System;

/// <summary>
/// The week's check-in state: days checked in and the date of the last one.
/// </summary>
public struct AttendanceData
{
    public int attendanceDay;
    public DateTime lastAttendance_dateTime;
}
