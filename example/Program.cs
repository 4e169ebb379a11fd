/*
 * Times the tick timer against a Stopwatch for each millisecond count given on the command line:
 * first the blocking Delay_Ms, then a busy loop that polls Is_Over_Ms on a freshly reset
 * tick_timer_t.
 */
using System;
using System.Diagnostics;

namespace RTChart
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: dotnet run --project example -- <ms> [<ms> ...]");
                return;
            }

            var timer = new TickTimer();
            foreach (var arg in args)
            {
                // uint.Parse throws on a non-numeric or negative argument, ending the run.
                uint ms = uint.Parse(arg);
                var sw = Stopwatch.StartNew();
                timer.Delay_Ms(ms);
                Console.WriteLine($"{ms} ms: Delay_Ms took {sw.ElapsedMilliseconds} ms");

                var t = new TickTimer.tick_timer_t();
                // The timer state must be reset before polling so the interval counts from here.
                timer.Reset(ref t);
                long polls = 0;
                sw.Restart();
                // Each pass counts one poll, so the printed count shows how often Is_Over_Ms
                // returned false first.
                do
                {
                    polls++;
                }
                while (!timer.Is_Over_Ms(ref t, ms));
                Console.WriteLine($"{ms} ms: Is_Over_Ms turned true after {sw.ElapsedMilliseconds} ms and {polls} polls");
            }
        }
    }
}
