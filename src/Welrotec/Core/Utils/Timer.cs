/*
 * Fires timed events from a component driven by the frame loop. init stores delay, interval and
 * repeatCount and resets the count. start and stop only toggle running and keep the elapsed time,
 * so a stopped timer resumes where it left off. Each Update adds deltaTime and fires a tick once
 * elapsed reaches delay plus currentCount intervals.
 */
using UnityEngine;
using Welrotec.Core.Display;

namespace Welrotec.Core.Utils
{
    public static class TimerEvent
    {
        public const string TIMER = "timer";
        public const string TIMER_COMPLETE = "timerComplete";
    }

    /// <summary>
    /// Ticks over the engine's time while started: TIMER first after delay seconds, then every
    /// interval seconds, and TIMER_COMPLETE, stopping, after repeatCount ticks.
    /// </summary>
    public class Timer : DisplayObject
    {
        private float delay, interval;
        private int repeatCount, currentCount;
        private double elapsed;
        private bool running;

        public void init(float delay, float interval, int repeatCount = 1)
        {
            this.delay = delay;
            this.interval = interval;
            this.repeatCount = repeatCount;
            reset();
        }

        public void start()
        {
            running = true;
        }

        public void stop()
        {
            running = false;
        }

        public void reset()
        {
            running = false;
            elapsed = 0;
            currentCount = 0;
        }

        protected override void Update()
        {
            // Only one tick fires per frame, even when several are due. With delay 1 and interval
            // 0.5, ticks fall due at 1, 1.5 and 2 seconds of running time.
            if (running && (elapsed += Time.deltaTime) >= delay + currentCount * (double)interval)
            {
                currentCount++;
                dispatchEvent(TimerEvent.TIMER);
                // Checking running again means a TIMER handler that calls stop or reset prevents
                // TIMER_COMPLETE. A repeatCount of 0 or less completes after the first tick.
                if (running && currentCount >= repeatCount)
                {
                    running = false;
                    dispatchEvent(TimerEvent.TIMER_COMPLETE);
                }
            }
            base.Update();
        }
    }
}
