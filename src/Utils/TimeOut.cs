/*
 * Records a deadline WaitTime seconds after construction; mIsTimeExceeded becomes true once the
 * local clock reaches it.
 */
using System;

namespace LorreVia.Utils
{
    /// <summary>
    /// To Prevent Stuck in loops
    /// </summary>
    public class TimeOut
    {
        public bool mIsTimeExceeded
        {
            get
            {
                return DateTime.Compare(DateTime.Now, mWaitTime) >= 0;
            }
        }

        DateTime mWaitTime;

        public TimeOut(float WaitTime)
        {
            mWaitTime = DateTime.Now.AddSeconds(WaitTime);
        }
    } 
}
