// Stand-in of Silverlight's dispatcher (System.Windows.Threading) on a virtual clock: queued work runs when the host
// pumps it, and timers, storyboards and media move only as the host advances the clock.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Threading
{
    // Something that moves with the virtual clock.
    internal interface IClock
    {
        void Tick(TimeSpan now);
    }

    public sealed class Dispatcher
    {
        internal static Dispatcher Current = new Dispatcher();
        internal static readonly TimeSpan Frame = TimeSpan.FromMilliseconds(10);

        private readonly Queue<Action> queue = new Queue<Action>();
        private readonly List<IClock> clocks = new List<IClock>();

        // The virtual time since the program started.
        internal static TimeSpan Now { get; private set; }

        internal static void Reset()
        {
            Current = new Dispatcher();
            Now = TimeSpan.Zero;
        }

        public DispatcherOperation BeginInvoke(Action a)
        {
            queue.Enqueue(a);
            return new DispatcherOperation();
        }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args)
        {
            queue.Enqueue(() => d.DynamicInvoke(args));
            return new DispatcherOperation();
        }

        internal void Start(IClock clock) { if (!clocks.Contains(clock)) clocks.Add(clock); }
        internal void Stop(IClock clock) { clocks.Remove(clock); }

        // Runs the queued work, and the work it queues in turn.
        public static void Run()
        {
            var d = Current;
            for (int i = 0; d.queue.Count > 0 && i < 100000; i++)
            {
                try { d.queue.Dequeue()(); }
                catch (Reflection.TargetInvocationException ex) { Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
        }

        // Moves the virtual clock on, a frame at a time, running what each frame brings.
        public static void Advance(TimeSpan span)
        {
            TimeSpan end = Now + span;
            Run();
            while (Now < end)
            {
                Now = Now + Frame < end ? Now + Frame : end;
                foreach (var c in Current.clocks.ToList())
                    if (Current.clocks.Contains(c)) c.Tick(Now);
                Run();
            }
        }
    }

    public class DispatcherOperation { }

    public class DispatcherTimer : IClock
    {
        private TimeSpan due;
        public TimeSpan Interval { get; set; }
        public bool IsEnabled { get; private set; }
        public event EventHandler Tick;

        public void Start()
        {
            due = Dispatcher.Now + Interval;
            IsEnabled = true;
            Dispatcher.Current.Start(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            Dispatcher.Current.Stop(this);
        }

        void IClock.Tick(TimeSpan now)
        {
            if (now < due) return;
            due = now + (Interval > TimeSpan.Zero ? Interval : Dispatcher.Frame);
            if (Tick != null) Tick(this, EventArgs.Empty);
        }
    }
}
