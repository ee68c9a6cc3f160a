using System;

namespace LorreVia.Utils
{
    /// <summary>
    /// To Track time with various formats.
    /// </summary>
    public class TimeUtils
    {
        /// <summary>
        /// Get time difference between Start time and current system time
        /// </summary>
        /// <param name="StartTime"></param>
        /// <returns></returns>
        public static string GetTimeDifference(DateTime StartTime)
        {
            TimeSpan ts = DateTime.Now.Subtract(StartTime);
            // Days are dropped because Hours is only 0-23, so 26h 5m 3s shows as 02:05:03.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        /// <summary>
        /// To Get Time Difference formated into hh:mm:ss
        /// </summary>
        /// <param name="StartTime"></param>
        /// <param name="StopTime"></param>
        /// <returns></returns>
        public static string GetTimeDifference(DateTime StartTime, DateTime StopTime)
        {
            TimeSpan ts = StopTime.Subtract(StartTime);
            // Days are dropped here too. A StopTime before StartTime gives negative parts, e.g.
            // -1h30m shows as -01:-30:00.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }
    } 
} 
