using System;
using System.Threading;
using System.Diagnostics;

namespace Agilent.TMFramework.Lxi.Timing
{
   /// <summary>
   /// Provides a DateTime value with a resolution of 100 nanoseconds, typically finer than
   /// the resolution of DateTime.UtcNow.
   /// Uses QueryPerformanceCounter and a low resolution reference value for DateTime.
   /// Provided for applications that need timing resolution finer than DateTime.UtcNow.
   /// </summary>
   /// <seealso cref="System.Diagnostics.Stopwatch"/>
   public class HighResolutionClock
   {
      // Keep a static reference to prevent garbage collection of the timer instance
      private static Timer s_resyncTimer = new Timer(new TimerCallback(ReSynchronize), null, 0, s_resyncIntervalMilliseconds);

      // Read resynchronization parameters
      private static double c_maxFreqErrorForAdjust = 0.2;
      /// <summary>
      /// Weight given to the newest frequency estimate; the older adjustment keeps 0.7 of its
      /// value, so a single noisy resync moves the adjustment by at most 30% of its own error.
      /// </summary>
      private static double c_currentAdjustWeight = 0.3;
      private static int c_minResyncIntervalMilliseconds = 500;         // not less than 0.5 second
      private static int c_defaultResyncIntervalMilliseconds = 500;     // 0.5 second
      private static int c_maxResyncIntervalMilliseconds = 10000;       // not more than 10 seconds
      private static object s_syncLock = new object();
      private static bool s_resynchronizing;
      /// <summary>
      /// Upper bound, in seconds, on the window between the counter reads that bracket a change of
      /// DateTime.UtcNow; it is only ever lowered by a resync, except after five failed attempts
      /// with no reference yet.
      /// </summary>
      private static double s_readLoopTimeLimit = (double)(0.02M / 1000M);        // 20 microseconds by default

      // Reference time and counter
      private static DateTime s_refDateTime = new DateTime(1950, 1, 1, 0, 0, 0);
      private static long s_refDateTimeHighResCount = 0;
      private static long s_refDateTimeHighResFrequency;
      private static double s_refCountAccuracy = 0;
      private static long s_refDateTimeHighResFrequencyAdjust = 0;

      // Previous time and counter
      private static DateTime s_prevRefDateTime = new DateTime(1950, 1, 1, 0, 0, 0);
      private static long s_prevRefDateTimeHighResCount = 0;
      private static long s_prevRefDateTimeHighResFrequency;
      private static double s_prevRefCountAccuracy = 0;

      // Resynchronization interval
      private static int s_resyncIntervalMilliseconds = c_defaultResyncIntervalMilliseconds;

      // Resynchronization trace
      private static bool s_traceResynchronization = false;

      private HighResolutionClock()
      {
      }

      /// <summary>
      /// Reads the UTC date and time together with the high resolution counter and updates
      /// the reference values and the resynchronization interval.
      /// </summary>
      /// <param name="state">Timer state, not used.</param>
      /// <seealso cref="HighResolutionClock.UtcNow"/>
      /// <seealso cref="HighResolutionClock.Now"/>
      /// <seealso cref="HighResolutionClock.ReferenceDateTime"/>
      /// <seealso cref="HighResolutionClock.ReferenceCount"/>
      /// <seealso cref="HighResolutionClock.ReferenceCountAccuracy"/>
      private static void ReSynchronize(object state)
      {
         // This first read is overwritten inside the read loop before it is used.
         DateTime refUtcNowTime = DateTime.UtcNow;
         // Exit if no high resolution timer is available
         if (Stopwatch.IsHighResolution)
         {
            lock (s_syncLock)
            {
               // Only one resync runs at a time; a timer callback that overlaps a running one
               // returns at once rather than queueing.
               if (s_resynchronizing == false)
            {
               s_resynchronizing = true;
            }
               else
               {
                  return;       // another thread is already in this function
               }
            }
            // Pinning to the first processor keeps every counter read in the loop on one
            // processor, so reads taken on different cores are never mixed.
            ThreadAffinity.SetMyThreadAffinity();

            // Init range to read high resolution counter
            Int64 highResCountBefore;
            Int64 highResBeforeBefore;
            Int64 highResStart;
            DateTime refTimeBefore;
            Int64 highResRefFrequency;
            double readTimeInterval;

            // Declare variables specifying the read interval
            Int64 infiniteLoopProtect = 0;

            Int64 highResAfterBefore;
            // Zzz: if we can't succeed within 5 loops, increase the timelimit for control.
            // May be in the presence of lots of network and hub devices...
            while (true)
            {
               infiniteLoopProtect++;
               // After five tries, keep the existing reference if there is one; with no reference
               // yet, widen the limit by 5 microseconds per further try so the loop can finish.
               if (infiniteLoopProtect > 5)
               {
                  if (s_refDateTimeHighResCount > 0)
                  {
                     // Every early return must restore affinity and clear the busy flag, or later
                     // resyncs would be skipped for good.
                     ThreadAffinity.RestoreMyThreadAffinity();
                     lock (s_syncLock)
                     {
                        s_resynchronizing = false;
                     }
                     return;
                  }
                  s_readLoopTimeLimit += 5e-6;
               }
               highResStart = Stopwatch.GetTimestamp();
               highResBeforeBefore = Stopwatch.GetTimestamp();
               refUtcNowTime = DateTime.UtcNow;
               highResAfterBefore = Stopwatch.GetTimestamp();
               refTimeBefore = DateTime.UtcNow;
               highResCountBefore = Stopwatch.GetTimestamp();
               // Spin until DateTime.UtcNow steps, so refTimeBefore is the instant of a tick
               // change bracketed by highResBeforeBefore and highResCountBefore.
               if (refUtcNowTime.Ticks == refTimeBefore.Ticks)
               {
                  do
                  {
                     // Shift the window forward so it always spans only the last two counter reads
                     // around the final UtcNow read.
                     highResBeforeBefore = highResAfterBefore;
                     highResAfterBefore = Stopwatch.GetTimestamp();
                     refTimeBefore = DateTime.UtcNow;
                     highResCountBefore = Stopwatch.GetTimestamp();
                  }
                  while (refUtcNowTime.Ticks == refTimeBefore.Ticks);
               }

               // Determine interval overhead time and determine whether to repeat the read loop
               highResRefFrequency = Stopwatch.Frequency;
               // Width of the bracketing window in seconds; for example 200 counts at 10 MHz gives
               // 20 microseconds.
               readTimeInterval = (double)(highResCountBefore - highResBeforeBefore) / (double)highResRefFrequency;
               if (s_traceResynchronization)
               {
                  Trace.WriteLine(string.Format("ReadTime\t{0}\t{1}\t{2}\t{3}\t{4}",
                     refTimeBefore.ToString("ss'.'FFFFFFF"), readTimeInterval, s_readLoopTimeLimit, highResCountBefore - highResStart,
                     infiniteLoopProtect));
               }
               // A zero or negative width means the reads were not ordered, so the sample is
               // rejected along with any that are too wide.
               if (readTimeInterval <= s_readLoopTimeLimit && readTimeInterval > 0)
               {
                  break;
               }
               // Sleeping lets the system clock move on before the next attempt.
               Thread.Sleep(10);
            }
            ThreadAffinity.RestoreMyThreadAffinity();

            // At this point, the reference time and high resolution counter should be
            // known within a little over microseconds; we call this an instance reference

            // Adjust reference time to the middle of the interval between the medium resolution counter reads
            Int64 highResVal = highResCountBefore - (Int64)((highResCountBefore - highResBeforeBefore) * 0.5 + 0.5);

            // Calculate error in the instance reference as one half the interval between counter reads
            double refCountError = readTimeInterval * 0.5;

            // Calculate a new resynchronization interval to maintain user-specified timing accuracy
            // Do this before updating any synchronization variables since CalculateResyncInterval uses the current state
            int resyncIntervalMilliseconds = CalculateResyncInterval(refTimeBefore, highResVal, refCountError);

            // Update values with the time at the middle of the interval
            lock (s_syncLock)
            {
               s_prevRefDateTime = s_refDateTime;
               s_refDateTime = refTimeBefore;

               s_prevRefDateTimeHighResCount = s_refDateTimeHighResCount;
               // The counter at the middle of the bracketing window, rounded; for example, reads
               // at 1000 and 1200 give 1100.
               s_refDateTimeHighResCount = highResVal;
               s_prevRefDateTimeHighResFrequency = s_refDateTimeHighResFrequency;
               s_refDateTimeHighResFrequency = highResRefFrequency;
               s_prevRefCountAccuracy = s_refCountAccuracy;
               s_refCountAccuracy = refCountError;

               // Update the read limit, backing up if value is greater than this estimate
               double newReadLoopTimeLimit = readTimeInterval * 3.5D;
               // The limit only shrinks, to 3.5 times the best window seen; for example, a 4
               // microsecond window lowers a 20 microsecond limit to 14.
               if (newReadLoopTimeLimit < s_readLoopTimeLimit)
               {
                  s_readLoopTimeLimit = newReadLoopTimeLimit;
               }

               // Calculate low-pass filtered adjustment to frequency so interpolation is more accurate
               s_refDateTimeHighResFrequencyAdjust = CalculateFrequencyAdjust();

               // Set resynchronization timer
               s_resyncIntervalMilliseconds = resyncIntervalMilliseconds;
               // Both the due time and the period are changed, so the next resync follows the
               // newly computed interval.
               s_resyncTimer.Change(resyncIntervalMilliseconds, resyncIntervalMilliseconds);

               // Update new points were we can compute a reference time
               s_resynchronizing = false;
            }

            if (s_traceResynchronization)
            {
               Trace.WriteLine(
                  string.Format("Resync\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}", s_refDateTime.ToString("ss'.'FFFFFFF"), s_refDateTimeHighResCount,
                     s_refDateTimeHighResFrequency, s_refDateTimeHighResFrequencyAdjust,
                     s_refCountAccuracy, s_readLoopTimeLimit, s_resyncIntervalMilliseconds));
            }
         }
      }

      /// <summary>
      /// Calculate elapsed time since reference time in ticks.
      /// </summary>
      /// <param name="hiResCount">Current value of high resolution timer.</param>
      /// <param name="refCount">High resolution timer reference value.</param>
      /// <param name="refFrequency">High resolution timer frequency at reference value.</param>
      /// <param name="refFrequencyAdjust">High resolution timer frequency adjustment at reference value.</param>
      /// <returns>Number of Ticks since reference time.</returns>
      private static Int64 CalculateTicksSinceRef(Int64 hiResCount, Int64 refCount, Int64 refFrequency, Int64 refFrequencyAdjust)
      {
         ThreadAffinity.SetMyThreadAffinity();
         double elapsedSec;
         Int64 currentFrequency;
         currentFrequency = Stopwatch.Frequency;
         // Check for possibility that high-resolution count is current and requested before reference count set
         // or that the frequency has caused an overflow
         ThreadAffinity.RestoreMyThreadAffinity();
         // This is still a raw count difference at this point; it becomes seconds only in the
         // division below.
         elapsedSec = (double)(hiResCount - refCount);

         // A negative difference means the count was taken before the reference, and a frequency
         // change invalidates the reference; both give -1 so callers can fall back.
         if (elapsedSec >= 0 && refFrequency == currentFrequency)
         {
            // We've checked for bad values, so get Ticks
            // adding 0.5 to force rounding
            return (Int64)((elapsedSec / ((double)currentFrequency + (double)refFrequencyAdjust)) * 1e7 + 0.5);
         }
         else
         {
            return -1;
         }
      }

      /// <summary>
      /// Calculate high resolution counter frequency adjust.
      /// </summary>
      /// <returns>Number of counts/second.</returns>
      private static Int64 CalculateFrequencyAdjust()
      {
         double interpHighResElapsedTime = (double)(s_refDateTimeHighResCount - s_prevRefDateTimeHighResCount) / (double)s_refDateTimeHighResFrequency;
         double interpUtcNowElapsedTime = (s_refDateTime.Ticks - s_prevRefDateTime.Ticks) * 1e-7;
         // A relative rate error; for example, 1.00001 s of counter time over 1 s of system time
         // gives 1e-5.
         double frequencyError = (interpHighResElapsedTime - interpUtcNowElapsedTime) / interpUtcNowElapsedTime;
         // Errors of 20% or more, such as after a clock jump or on the first sample against the
         // 1950 default reference, leave the adjustment unchanged.
         if (Math.Abs(frequencyError) < c_maxFreqErrorForAdjust)
         {
            double oldAdjustWeight = 1 - c_currentAdjustWeight;
            double oldAdjust = s_refDateTimeHighResFrequencyAdjust * oldAdjustWeight;
            double currentAdjust = s_refDateTimeHighResFrequency * frequencyError;
            // The 0.5 added before truncation rounds the result to the nearest count for
            // non-negative values.
            double result = c_currentAdjustWeight * currentAdjust + oldAdjust + 0.5;

            return (Int64)result;
         }
         else
         {
            return s_refDateTimeHighResFrequencyAdjust;
         }
      }

      /// <summary>
      /// Calculate new resynchronize interval.
      /// </summary>
      private static int CalculateResyncInterval(DateTime refUtcNow, Int64 refCountNow, double refErrorNow)
      {
         // Determine instance when synchronization interval should be updated

         // Calculate computation error at this point in units of microseconds/second
         double readLoopTimeLimit;
         DateTime refUtcTime;
         Int64 refHiResCount;
         Int64 refFrequency;
         Int64 refFreqAdjust;
         lock (s_syncLock)
         {
            readLoopTimeLimit = s_readLoopTimeLimit;
            refUtcTime = s_refDateTime;
            refHiResCount = s_refDateTimeHighResCount;
            refFrequency = s_refDateTimeHighResFrequency;
            refFreqAdjust = s_refDateTimeHighResFrequencyAdjust;
         }

         Int64 calcHiResCount = CalculateTicksSinceRef(refCountNow, refHiResCount, refFrequency, refFreqAdjust);
         if (calcHiResCount < 0)
         {
            // With no usable old reference, fall back to the 500 ms default.
            return c_defaultResyncIntervalMilliseconds;
         }
         Int64 refDeltaTime = refUtcNow.Ticks - refUtcTime.Ticks;
         double refCountOffsetAccuracy = refErrorNow;
         // Relative drift between the interpolated elapsed time and the system elapsed time; this
         // divides by zero if the two reference times are equal.
         double computationError = (Math.Abs(calcHiResCount - refDeltaTime) * 1.0e-7) / (refDeltaTime * 1.0e-7);

         // Calculate number of seconds before error is more than user requested value
         int resyncInterval = (int)(((readLoopTimeLimit * 3) - refCountOffsetAccuracy) / computationError * 1000);

         // Limit range to reasonable values
         if (resyncInterval < c_minResyncIntervalMilliseconds)
         {
            // The result is clamped to between 500 ms and 10 s.
            resyncInterval = c_minResyncIntervalMilliseconds;
         }
         if (resyncInterval > c_maxResyncIntervalMilliseconds)
         {
            resyncInterval = c_maxResyncIntervalMilliseconds;
         }

         // Return the next read interval before the requested accuracy may not be maintained
         return resyncInterval;
      }
      /// <summary>
      /// Return reference Date and Time value.
      /// 
      /// This would be the UTC time at the specified <see cref="HighResolutionClock.ReferenceCount"/> count.
      /// </summary>
      public static DateTime ReferenceDateTime
      {
         get
         {
            return s_refDateTime;
         }
      }

      /// <summary>
      /// Return reference high resolution counter.
      /// 
      /// This would be the high resolution counter value corresponding to the <see cref="HighResolutionClock.ReferenceDateTime"/> Date and Time.
      /// </summary>
      public static Int64 ReferenceCount
      {
         get
         {
            return s_refDateTimeHighResCount;
         }
      }

      /// <summary>
      /// Return estimated <see cref="HighResolutionClock.ReferenceCount"/> accuracy in seconds.
      /// 
      /// </summary>
      public static double ReferenceCountAccuracy
      {
         get
         {
            return s_refCountAccuracy;
         }
      }

      /// <summary>
      /// Gets a DateTime object that is set to the current date and time on this computer, expressed as the Coordinated Universal Time (UTC).
      /// 
      /// This overloads the same member in the DateTime class.
      /// </summary>
      public static DateTime UtcNow
      {
         get
         {
            if (!Stopwatch.IsHighResolution)
            {
               return DateTime.UtcNow;
            }

            DateTime refUtcNowTime;
            Int64 refHiResCount;
            Int64 refFrequency;
            Int64 refFreqAdjust;
            lock (s_syncLock)
            {
               refUtcNowTime = s_refDateTime;
               refHiResCount = s_refDateTimeHighResCount;
               refFrequency = s_refDateTimeHighResFrequency;
               refFreqAdjust = s_refDateTimeHighResFrequencyAdjust;
            }
            DateTime nowTime;
            Int64 nowCount;

            // Get current time and current QPC counter
            ThreadAffinity.SetMyThreadAffinity();
            nowTime = DateTime.UtcNow;
            nowCount = Stopwatch.GetTimestamp();
            ThreadAffinity.RestoreMyThreadAffinity();
            // Before the first resync finishes, the plain system time is returned.
            if (refHiResCount == 0)      // Zzz: oops! not reference time, yet.
            {
               Debug.WriteLine("No RefCount at " + nowTime.ToString("ss'.'FFFFFFF"));
               return nowTime;
            }

            // Calculate time since reference to the nearest Tick
            Int64 calcHiResCount = CalculateTicksSinceRef(nowCount, refHiResCount, refFrequency, refFreqAdjust);
            // The system time is returned whenever the interpolation rejects the count.
            if (calcHiResCount < 0)
            {
               return nowTime;
            }
            // The result is the reference time plus the interpolated ticks, so it keeps the
            // reference's DateTimeKind.
            DateTime result = refUtcNowTime.AddTicks(calcHiResCount);
            return result;
         }
      }

      /// <summary>
      /// Gets a DateTime object that is set to the current date and time on this computer, expressed as the local time.
      /// 
      /// This overloads the same member in the DateTime class.
      /// </summary>
      public static DateTime Now
      {
         get
         {
            DateTime result = UtcNow;
            return result.ToLocalTime();
         }
      }
      /// <summary>
      /// Stops resynchronization until a call to <see cref="HighResolutionClock.StartResynchronization"/> occurs.
      /// </summary>
      public static void StopResynchronization()
      {
         // Stop resynchronization
         if (s_resyncTimer != null)
         {
            // Passing -1 for both values disables the timer without disposing it, so it can be
            // restarted.
            s_resyncTimer.Change(-1, -1);
         }
      }

      /// <summary>
      /// Starts or restarts resynchronization.
      /// </summary>
      /// <param name="interval">New resynchronization interval in milliseconds.</param>
      public static void StartResynchronization(int interval)
      {
         // Start resynchronization
         if (s_resyncTimer != null)
         {
            lock (s_syncLock)
            {
               s_resyncIntervalMilliseconds = interval;
               // A due time of zero resyncs at once; later resyncs replace this interval with
               // their own computed value.
               s_resyncTimer.Change(0, interval);
            }
         }
      }


   }
}
