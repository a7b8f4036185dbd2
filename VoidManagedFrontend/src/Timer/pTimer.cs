/*
 * Measures the seconds since Start using the Windows high-resolution performance counter from
 * Kernel32. The constructor caches the counter rate once, Start records the current count, and
 * each Elapsed call reads the counter again and converts the tick difference to seconds.
 */
using System.Runtime.InteropServices;

namespace Timer
{
    class pTimer
    {
        // High resolution timer declarations
        [DllImport("Kernel32.dll")]
        static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
        [DllImport("Kernel32.dll")]
        static extern bool QueryPerformanceFrequency(out long lpFrequency);

        private long lMyFrequency;		// Ticks per second
        private long lMyStart;
        private long lMyStop;

        //---------------------------------------------------------------------
        public pTimer()
        {
            lMyStart = 0;
            lMyStop = 0;
            QueryPerformanceFrequency(out lMyFrequency);
        }

        //---------------------------------------------------------------------
        public void Start()
        {
            QueryPerformanceCounter(out lMyStart);
        }

        //---------------------------------------------------------------------
        // Calculate length of time since counter started
        //---------------------------------------------------------------------
        public double Elapsed()
        {
            double elapsedTime;

            // A start count of zero means Start has not run, so there is no interval to measure.
            if (lMyStart == 0) { return 0.0; }
            QueryPerformanceCounter(out lMyStop);
            // For example, 5,000 ticks at 1,000,000 ticks per second gives 0.005 seconds.
            elapsedTime = (double)(lMyStop - lMyStart) / (double)lMyFrequency;

            return elapsedTime;
        }
    }
}
