/*
 * Tests check the timing rules of TickTimer against a Stopwatch: the blocking delays wait at least
 * their time, and Is_Over_Ms behaves as a periodic, per-state check. Each tick_timer_t is passed
 * by ref and reset before use, so two of them keep separate deadlines on one TickTimer.
 */
using System.Diagnostics;
using Xunit;

namespace RTChart
{
    public class TickTimerTests
    {
        [Fact]
        public void Delay_Waits_At_Least_The_Time()
        {
            var timer = new TickTimer();
            var sw = Stopwatch.StartNew();
            timer.Delay_Us(20000);
            // Only a lower bound is asserted, since scheduling may make the delay run longer.
            Assert.True(sw.ElapsedMilliseconds >= 20);
            sw.Restart();
            timer.Delay_Ms(50);
            Assert.True(sw.ElapsedMilliseconds >= 50);
            sw.Restart();
            timer.Delay_Sec(1);
            Assert.True(sw.ElapsedMilliseconds >= 1000);
        }

        [Fact]
        public void Is_Over_Ms_Is_Periodic_And_Timers_Run_Side_By_Side()
        {
            var timer = new TickTimer();
            var a = new TickTimer.tick_timer_t();
            var b = new TickTimer.tick_timer_t();
            timer.Reset(ref a);
            timer.Reset(ref b);
            var sw = Stopwatch.StartNew();
            // Checked right after Reset, neither interval can have passed yet.
            Assert.False(timer.Is_Over_Ms(ref a, 100));
            Assert.False(timer.Is_Over_Ms(ref b, 10000));
            while (!timer.Is_Over_Ms(ref a, 100));
            Assert.True(sw.ElapsedMilliseconds >= 100);
            // Polling a to expiry leaves b untouched, because each keeps its own state.
            Assert.False(timer.Is_Over_Ms(ref b, 10000));
            // After reporting true, a starts a new 100 ms period, so the next call is false again.
            Assert.False(timer.Is_Over_Ms(ref a, 100));
        }

        [Fact]
        public void Is_Over_Ms_With_Zero_Turns_True()
        {
            var timer = new TickTimer();
            var t = new TickTimer.tick_timer_t();
            timer.Reset(ref t);
            var sw = Stopwatch.StartNew();
            while (!timer.Is_Over_Ms(ref t, 0) && sw.ElapsedMilliseconds < 2000);
            Assert.True(t.timeout);
        }
    }
}
