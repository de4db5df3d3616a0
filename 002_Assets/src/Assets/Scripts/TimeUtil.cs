//u3d
using UnityEngine;
//系统
using System;

public class TimeUtil 
{
    public TimeUtil()
    {
    }

    /// <summary>
    /// Formats a count of seconds as HH:MM:SS, padding each part to two digits. Hours do not wrap
    /// at 24, so 90061 gives "25:01:01".
    /// </summary>
    public static string TimeToStr(int time)
    {
        int s = time % 60;
        int m = (time / 60) % 60;
        int h = (time / 60) / 60;

        string str = string.Empty;
        if (h.ToString().Length == 1)
            str += "0" + h.ToString();
        else
            str += h.ToString();
        if (m.ToString().Length == 1)
            str += ":0" + m.ToString();
        else
            str += ":" + m.ToString();
        if (s.ToString().Length == 1)
            str += ":0" + s.ToString();
        else
            str += ":" + s.ToString();
        return str;
    }

    /// <summary>
    /// Builds the local time in the form yyyyMMdd_HHmmss, giving each part below 10 a leading zero.
    /// </summary>
    public static string DateTimeStr()
    {
        string s = DateTime.Now.Year.ToString();
        if (DateTime.Now.Month < 10)
            s += "0" + DateTime.Now.Month;
        else
            s += DateTime.Now.Month;
        if (DateTime.Now.Day < 10)
            s += "0" + DateTime.Now.Day + "_";
        else
            s += DateTime.Now.Day + "_";
        if (DateTime.Now.Hour < 10)
            s += "0" + DateTime.Now.Hour;
        else
            s += DateTime.Now.Hour;
        if (DateTime.Now.Minute < 10)
            s += "0" + DateTime.Now.Minute;
        else
            s += DateTime.Now.Minute;
        if (DateTime.Now.Second < 10)
            s += "0" + DateTime.Now.Second;
        else
            s += DateTime.Now.Second;
        return s;
    }

    /// <summary>
    /// 从 1970/1/1:00:00:00 开始计算总秒数
    /// </summary>
    /// <returns></returns>
    public static long GetTimeStamp()
    {
        // Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds the fractional seconds
        // to the nearest value rather than truncating them.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    /// <summary>
    /// 从 1970/1/1:00:00:00 加上秒数和年数，返回所在年份的1月1日
    /// </summary>
    /// <returns></returns>
    public static string GetLongDateByYearSecond(int year, int second)
    {
        DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        date = date.AddSeconds(second);
        date = date.AddYears(year);
        return date.Year + "/1/1";
    }
}
