/*
 * Provides busy-wait delays and non-blocking interval checks built on DateTime.Now ticks, which
 * are 100 ns each. A caller keeps a tick_timer_t, sets its timeout flag with Reset, and then polls
 * an Is_Over_* method. The first poll after that arms start and stop, and later polls compare the
 * current tick against stop. The Delay_* methods run the same cycle on the private field t.
 */
using System;

namespace RTChart
{
    public class TickTimer
    {
        public struct tick_timer_t
        {
            public long        start;
            public long        stop;
            public bool      timeout;
        }

        tick_timer_t t;
        const long TICK_PER_US = 10;
        const long TICK_PER_MS = 10000;
        const long TICK_PER_SEC = 10000000;


        public void Reset(ref tick_timer_t tick)
        {
            // Marking the timer expired makes the next Is_Over_* call re-arm start and stop from
            // the current time.
            tick.timeout = true;
        }

        public void Delay_Us(uint us)
        {
            // Spins the calling thread without yielding until the interval has passed.
            Reset(ref t);
            while (!Is_Over_Us(ref t, us));
        }

        public void Delay_Ms(uint ms)
        {
            Reset(ref t);
            while (!Is_Over_Ms(ref t, ms));

        }
        public void Delay_Sec(uint sec)
        {
            Reset(ref t);
            while (!Is_Over_Sec(ref t, sec));
        }

        public bool Is_Over_Us(ref tick_timer_t tick, long us)
        {
            var t_now = DateTime.Now.Ticks;

            if(tick.timeout)
            {
                tick.start  = t_now;
                // Example: us = 5 gives stop = start + 50 ticks.
                tick.stop   = t_now + (us * TICK_PER_US);
            }

            if(tick.stop >= tick.start)
            {
                // The flag turns true only once now is strictly past stop, and that same flag
                // re-arms the timer on the following call, so continued polling reports repeating
                // periods.
                tick.timeout = tick.stop < t_now;
            }
            else
            {
                // This branch covers stop below start, which occurs only if the addition
                // overflowed or the interval is negative.
                tick.timeout = tick.stop < t_now && t_now < tick.start;
            }

            return tick.timeout;
        }


        public bool Is_Over_Ms(ref tick_timer_t tick, long ms)
        {
            var t_now = DateTime.Now.Ticks;

            if (tick.timeout)
            {
                tick.start = t_now;
                tick.stop = t_now + (ms * TICK_PER_MS);
            }

            if (tick.stop >= tick.start)
            {
                tick.timeout = tick.stop < t_now;
            }
            else
            {
                tick.timeout = tick.stop < t_now && t_now < tick.start;
            }

            return tick.timeout;
        }



        public bool Is_Over_Sec(ref tick_timer_t tick, long sec)
        {
            var t_now = DateTime.Now.Ticks;

            if (tick.timeout)
            {
                tick.start = t_now;
                tick.stop = t_now + (sec * TICK_PER_SEC);
            }

            if (tick.stop >= tick.start)
            {
                tick.timeout = tick.stop < t_now;
            }
            else
            {
                tick.timeout = tick.stop < t_now && t_now < tick.start;
            }

            return tick.timeout;
        }



    }
}
