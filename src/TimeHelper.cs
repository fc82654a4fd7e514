/*
 * Converts between .NET DateTime ticks and seconds since the Unix epoch, shifting by a whole-hour
 * time zone offset in each direction.
 */
using System;

//时间相关帮助类
public class TimeHelper
{
    //把格林尼治时间戳转化为时间戳
    private static double TickToTimeStampByDigits(long tick, int digits = 0, int timeZone = 0)
    {
        // 621355968000000000 is the tick count of the Unix epoch and ticks are 100 ns; e.g.
        // 36000000000 ticks past it with timeZone 8 gives 3600 - 28800 = -25200.
        double time = (tick - 621355968000000000) / 10000000.0 - timeZone * 60 * 60;
        return Math.Round(time, digits);
    }
    //获得当前tick
    public static long GetNowTick()
    {
        return DateTime.Now.Ticks;
    }
    //获得当前时间戳
    public static double GetNowTimeStamp(int digits = 0, int timeZone = GlobalDefine.LOCAL_TIME_ZONE)
    {
        return TickToTimeStampByDigits(GetNowTick(), digits, timeZone);
    }
    //时间戳转换为tick
    public static long TimeStampToTick(int timeStamp, int timeZone = 0)
    {
        return timeStamp * 10000000L + 621355968000000000 + timeZone * 60L * 60L * 10000000L;
    }
    //tick转换为时间戳
    public static double TickToTimeStamp(long tick, int timeZone = 0)
    {
        // Unlike TickToTimeStampByDigits, the long division drops fractional seconds before the
        // result becomes a double.
        return (tick - 621355968000000000) / 10000000 - timeZone * 60 * 60;
    }
    //获得当前时间
    public static string GetNowTimeStr()
    {
        DateTime dateTime = DateTime.Now;
        dateTime = dateTime.ToLocalTime();
        return dateTime.ToString();
    }
}
