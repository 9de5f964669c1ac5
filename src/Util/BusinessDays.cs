/*
 * Lists or counts the days in the half-open range from start up to but excluding end, stepping one
 * day at a time; a working day is any day other than Saturday or Sunday.
 */
using System;
using System.Collections.Generic;

namespace Core.Util
{
    public static class BusinessDays
    {
        public static bool WorkingDay(this DateTime date)
        {
            return date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday;
        }

        public static IEnumerable<DateTime> GetAllDates(DateTime start, DateTime end)
        {
            DateTime currLoopDate = start;
            // End is exclusive and the time of day from start is kept on every step; if start is
            // not before end, nothing is yielded.
            while(currLoopDate < end)
            {
                yield return currLoopDate;
                currLoopDate = currLoopDate.AddDays(1);
            }
        }

        public static IEnumerable<DateTime> GetWorkingDates(DateTime start, DateTime end)
        {
            DateTime currLoopDate = start;
            while(currLoopDate < end)
            {
                if(currLoopDate.WorkingDay())
                {
                    yield return currLoopDate;
                }
                currLoopDate = currLoopDate.AddDays(1);
            }
        }

        /// <summary>
        /// Same walk as GetWorkingDates, but it counts instead of yielding: Friday to the following
        /// Tuesday visits Fri, Sat, Sun and Mon, so it returns 2.
        /// </summary>
        public static int CountWorkingDays(DateTime start, DateTime end)
        {
            int num = 0;
            DateTime currLoopDate = start;
            while(currLoopDate < end)
            {
                if(currLoopDate.WorkingDay())
                {
                    num++;
                }
                currLoopDate = currLoopDate.AddDays(1);
            }

            return num;
        }
    }
}
