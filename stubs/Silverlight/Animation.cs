// Stand-in of Silverlight's animation (System.Windows.Media.Animation) on the dispatcher's virtual clock: a running
// Storyboard sets animated values on its targets each frame; at its end it applies the final values (or, with
// FillBehavior Stop, drops them) and raises Completed; Stop drops the animated values.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Windows.Threading;

namespace System.Windows
{
    public struct Duration
    {
        private readonly TimeSpan? span;
        private readonly bool forever;
        public Duration(TimeSpan timeSpan) { span = timeSpan; forever = false; }
        private Duration(bool forever) { span = null; this.forever = forever; }
        public static Duration Automatic { get { return new Duration(false); } }
        public static Duration Forever { get { return new Duration(true); } }
        public bool HasTimeSpan { get { return span.HasValue; } }
        public TimeSpan TimeSpan { get { return span.Value; } }
        internal bool IsForever { get { return forever; } }
        public static implicit operator Duration(TimeSpan timeSpan) { return new Duration(timeSpan); }
    }

    public class PropertyPath
    {
        public PropertyPath(string path, params object[] pathParameters) { Path = path; }
        public PropertyPath(object parameter) { Property = parameter as DependencyProperty; Path = Property != null ? "(" + Property + ")" : (string)parameter; }
        public string Path { get; private set; }
        internal DependencyProperty Property;
    }
}

namespace System.Windows.Media.Animation
{
    public enum ClockState { Active, Filling, Stopped }
    public enum FillBehavior { HoldEnd, Stop }
    public enum EasingMode { EaseOut, EaseIn, EaseInOut }

    public struct RepeatBehavior
    {
        public RepeatBehavior(double count) : this() { Count = count; HasCount = true; }
        public RepeatBehavior(TimeSpan duration) : this() { Duration = duration; HasDuration = true; }
        public static RepeatBehavior Forever { get { return new RepeatBehavior { IsForever = true }; } }
        public double Count { get; private set; }
        public TimeSpan Duration { get; private set; }
        public bool HasCount { get; private set; }
        public bool HasDuration { get; private set; }
        internal bool IsForever { get; private set; }
    }

    public struct KeyTime
    {
        public TimeSpan TimeSpan { get; private set; }
        public static KeyTime FromTimeSpan(TimeSpan timeSpan) { return new KeyTime { TimeSpan = timeSpan }; }
        public static implicit operator KeyTime(TimeSpan timeSpan) { return FromTimeSpan(timeSpan); }
    }

    public struct KeySpline { }

    public abstract class Timeline : DependencyObject
    {
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(Duration), typeof(Timeline), null);
        public static readonly DependencyProperty BeginTimeProperty = DependencyProperty.Register("BeginTime", typeof(TimeSpan?), typeof(Timeline), new PropertyMetadata(TimeSpan.Zero));
        public Duration Duration { get { return (Duration)GetValue(DurationProperty); } set { SetValue(DurationProperty, value); } }
        public TimeSpan? BeginTime { get { return (TimeSpan?)GetValue(BeginTimeProperty); } set { SetValue(BeginTimeProperty, value); } }
        public bool AutoReverse { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
        public double SpeedRatio { get { return speedRatio; } set { speedRatio = value; } }
        private double speedRatio = 1;
        public FillBehavior FillBehavior { get; set; }
        public event EventHandler Completed;

        internal void RaiseCompleted() { if (Completed != null) Completed(this, EventArgs.Empty); }

        // One pass, when Duration is Automatic.
        internal virtual TimeSpan NaturalDuration { get { return TimeSpan.FromSeconds(1); } }
        internal TimeSpan SimpleDuration { get { return Duration.HasTimeSpan ? Duration.TimeSpan : NaturalDuration; } }

        // How long the timeline runs in its parent's time, with repeats and reversals; null for ever.
        internal TimeSpan? ActiveDuration
        {
            get
            {
                if (RepeatBehavior.IsForever || Duration.IsForever) return null;
                double pass = SimpleDuration.TotalMilliseconds * (AutoReverse ? 2 : 1);
                double ms = RepeatBehavior.HasDuration ? RepeatBehavior.Duration.TotalMilliseconds
                    : pass * (RepeatBehavior.HasCount ? RepeatBehavior.Count : 1);
                return TimeSpan.FromMilliseconds(ms / SpeedRatio);
            }
        }

        // The progress (0..1) of one pass at local time t (in the parent's time, from BeginTime).
        internal double Progress(TimeSpan t)
        {
            double simple = SimpleDuration.TotalMilliseconds;
            if (simple <= 0) return 1;
            double ms = t.TotalMilliseconds * SpeedRatio;
            var active = ActiveDuration;
            if (active.HasValue && t >= active.Value) ms = active.Value.TotalMilliseconds * SpeedRatio;
            double pass = simple * (AutoReverse ? 2 : 1);
            double inPass = ms % pass;
            if (ms > 0 && inPass == 0) inPass = pass;
            double p = inPass <= simple ? inPass / simple : (pass - inPass) / simple;
            return Math.Max(0, Math.Min(1, p));
        }

        // The value at progress p, from the target's value when the storyboard began.
        internal virtual object ValueAt(double p, TimeSpan t, object baseValue) { return baseValue; }
    }

    public sealed class TimelineCollection : Collection<Timeline> { }

    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline, IClock
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);
        private static readonly DependencyProperty TargetProperty = DependencyProperty.RegisterAttached("Target", typeof(DependencyObject), typeof(Storyboard), null);

        public static void SetTarget(Timeline timeline, DependencyObject target) { timeline.SetValue(TargetProperty, target); }
        public static string GetTargetName(Timeline element) { return (string)element.GetValue(TargetNameProperty); }
        public static void SetTargetProperty(Timeline element, PropertyPath path) { element.SetValue(TargetPropertyProperty, path); }
        public static PropertyPath GetTargetProperty(Timeline element) { return (PropertyPath)element.GetValue(TargetPropertyProperty); }

        private readonly TimelineCollection children = new TimelineCollection();
        public TimelineCollection Children { get { return children; } }

        // The element whose name scope TargetName is looked up in.
        internal FrameworkElement Owner;

        private ClockState state = ClockState.Stopped;
        private TimeSpan begun;
        private List<Running> running = new List<Running>();

        private class Running
        {
            public Timeline Timeline;
            public AnimationTarget Target;
            public object BaseValue;
            public bool Done;
        }

        internal override TimeSpan NaturalDuration
        {
            get
            {
                TimeSpan end = TimeSpan.Zero;
                foreach (var c in children)
                {
                    var a = c.ActiveDuration;
                    if (!a.HasValue) return TimeSpan.MaxValue;
                    var e = (c.BeginTime ?? TimeSpan.Zero) + a.Value;
                    if (e > end) end = e;
                }
                return end;
            }
        }

        public void Begin()
        {
            foreach (var r in running) r.Target.Clear();
            running = new List<Running>();
            // Each child is resolved to one target property, so a Storyboard nested in Children
            // needs a target and property of its own (or its parent's), and then it only writes
            // back the base value, because Storyboard keeps Timeline's ValueAt. In Silverlight a
            // nested storyboard runs its own children.
            foreach (var c in children)
            {
                var target = AnimationTarget.Resolve(this, c);
                running.Add(new Running { Timeline = c, Target = target, BaseValue = target.Get() });
            }
            begun = Dispatcher.Now;
            state = ClockState.Active;
            Dispatcher.Current.Start(this);
        }

        public void Stop()
        {
            Dispatcher.Current.Stop(this);
            foreach (var r in running) r.Target.Clear();
            running = new List<Running>();
            state = ClockState.Stopped;
        }

        public ClockState GetCurrentState() { return state; }

        void IClock.Tick(TimeSpan now)
        {
            var active = ActiveDuration;
            TimeSpan t = now - begun;
            if (active.HasValue && t >= active.Value) { Finish(); return; }
            Apply(StoryboardTime(t), false);
        }

        // The storyboard's own time at t, with its repeats, reversals and speed.
        private TimeSpan StoryboardTime(TimeSpan t)
        {
            return TimeSpan.FromMilliseconds(Progress(t) * SimpleDuration.TotalMilliseconds);
        }

        private void Apply(TimeSpan t, bool end)
        {
            foreach (var r in running.ToList())
            {
                TimeSpan local = t - (r.Timeline.BeginTime ?? TimeSpan.Zero);
                if (local < TimeSpan.Zero) continue;
                var active = r.Timeline.ActiveDuration;
                r.Target.SetAnimated(r.Timeline.ValueAt(r.Timeline.Progress(local), local, r.BaseValue));
                if (!r.Done && (end || (active.HasValue && local >= active.Value)))
                {
                    r.Done = true;
                    if (r.Timeline.FillBehavior == FillBehavior.Stop) r.Target.Clear();
                    r.Timeline.RaiseCompleted();
                }
            }
        }

        private void Finish()
        {
            Dispatcher.Current.Stop(this);
            Apply(SimpleDuration == TimeSpan.MaxValue ? TimeSpan.Zero : (AutoReverse ? TimeSpan.Zero : SimpleDuration), true);
            state = ClockState.Filling;
            if (FillBehavior == FillBehavior.Stop) Stop();
            RaiseCompleted();
        }
    }

    // A property that a timeline animates: a dependency property, or else a plain property set directly.
    internal sealed class AnimationTarget
    {
        private DependencyObject owner;
        private DependencyProperty property;
        private object plainOwner;
        private PropertyInfo plainProperty;
        private object plainValue;
        private bool plainSet;

        internal static AnimationTarget Resolve(Storyboard storyboard, Timeline timeline)
        {
            var target = (DependencyObject)timeline.GetValue(DependencyProperty.Find(typeof(Storyboard), "Target"))
                ?? (DependencyObject)storyboard.GetValue(DependencyProperty.Find(typeof(Storyboard), "Target"));
            if (target == null)
            {
                string name = Storyboard.GetTargetName(timeline) ?? Storyboard.GetTargetName(storyboard);
                if (name != null && storyboard.Owner != null) target = storyboard.Owner.FindName(name) as DependencyObject;
                if (target == null) throw new InvalidOperationException("Cannot resolve TargetName " + name + ".");
            }
            var path = Storyboard.GetTargetProperty(timeline) ?? Storyboard.GetTargetProperty(storyboard);
            if (path == null) throw new InvalidOperationException("No TargetProperty.");
            return Walk(target, path);
        }

        private static readonly Regex Step = new Regex(@"\(([A-Za-z_][\w]*)\.([A-Za-z_][\w]*)\)|([A-Za-z_][\w]*)|\[(\d+)\]");

        private static AnimationTarget Walk(object target, PropertyPath path)
        {
            if (path.Property != null) return new AnimationTarget { owner = (DependencyObject)target, property = path.Property };
            var steps = Step.Matches(path.Path).Cast<Match>().ToList();
            object current = target;
            for (int i = 0; i < steps.Count; i++)
            {
                var m = steps[i];
                bool last = i == steps.Count - 1;
                if (m.Groups[4].Success)
                {
                    current = ((Collections.IList)current)[int.Parse(m.Groups[4].Value)];
                    continue;
                }
                string typeName = m.Groups[1].Success ? m.Groups[1].Value : null;
                string name = m.Groups[1].Success ? m.Groups[2].Value : m.Groups[3].Value;
                var dp = typeName != null ? DependencyProperty.Find(typeName, name) : DependencyProperty.Find(current.GetType(), name);
                if (dp != null && current is DependencyObject && !(last == false && steps[i + 1].Groups[4].Success && dp == null))
                {
                    if (last) return new AnimationTarget { owner = (DependencyObject)current, property = dp };
                    current = ((DependencyObject)current).GetValue(dp);
                }
                else
                {
                    // A property that is not a dependency property is still animated here: it is
                    // set through reflection and put back on Clear. Silverlight animates only
                    // dependency properties and fails to resolve such a TargetProperty.
                    var prop = current.GetType().GetProperty(name);
                    if (prop == null) throw new InvalidOperationException("Cannot resolve TargetProperty " + path.Path + ".");
                    if (last) return new AnimationTarget { plainOwner = current, plainProperty = prop };
                    current = prop.GetValue(current);
                }
                if (current == null) throw new InvalidOperationException("Cannot resolve TargetProperty " + path.Path + ".");
            }
            throw new InvalidOperationException("Cannot resolve TargetProperty " + path.Path + ".");
        }

        internal object Get()
        {
            return owner != null ? owner.GetValue(property) : plainProperty.GetValue(plainOwner);
        }

        internal void SetAnimated(object value)
        {
            if (owner != null) { owner.SetAnimatedValue(property, value); return; }
            if (!plainSet) { plainValue = plainProperty.GetValue(plainOwner); plainSet = true; }
            plainProperty.SetValue(plainOwner, value);
        }

        internal void Clear()
        {
            if (owner != null) { owner.ClearAnimatedValue(property); return; }
            if (plainSet) plainProperty.SetValue(plainOwner, plainValue);
            plainSet = false;
        }
    }

    public abstract class EasingFunctionBase : DependencyObject
    {
        public EasingMode EasingMode { get; set; }

        public double Ease(double normalizedTime)
        {
            double t = normalizedTime;
            switch (EasingMode)
            {
                case EasingMode.EaseIn: return EaseIn(t);
                case EasingMode.EaseOut: return 1 - EaseIn(1 - t);
                default: return t < 0.5 ? EaseIn(t * 2) / 2 : 1 - EaseIn((1 - t) * 2) / 2;
            }
        }

        protected abstract double EaseIn(double t);
    }

    public sealed class ElasticEase : EasingFunctionBase
    {
        public ElasticEase() { Oscillations = 3; Springiness = 3; }
        public int Oscillations { get; set; }
        public double Springiness { get; set; }
        protected override double EaseIn(double t)
        {
            double grow = Springiness == 0 ? t : (Math.Exp(Springiness * t) - 1) / (Math.Exp(Springiness) - 1);
            return grow * Math.Sin((2 * Math.PI * Oscillations + Math.PI / 2) * t);
        }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public double? By { get; set; }
        public EasingFunctionBase EasingFunction { get; set; }

        internal override object ValueAt(double p, TimeSpan t, object baseValue)
        {
            double b = Convert.ToDouble(baseValue);
            double from = From ?? b;
            double to = To ?? (By.HasValue ? from + By.Value : b);
            if (EasingFunction != null) p = EasingFunction.Ease(p);
            return from + (to - from) * p;
        }
    }

    // Key frames: the value between two frames comes from the later frame's kind.
    public abstract class KeyFrameAnimation<TFrame> : Timeline where TFrame : KeyFrame
    {
        private readonly Collection<TFrame> frames = new Collection<TFrame>();
        internal Collection<TFrame> Frames { get { return frames; } }

        internal override TimeSpan NaturalDuration
        {
            get { return frames.Count == 0 ? TimeSpan.Zero : frames.Max(f => f.KeyTime.TimeSpan); }
        }

        internal override object ValueAt(double p, TimeSpan t, object baseValue)
        {
            var time = TimeSpan.FromMilliseconds(p * SimpleDuration.TotalMilliseconds);
            object previousValue = baseValue;
            TimeSpan previousTime = TimeSpan.Zero;
            foreach (var f in frames.OrderBy(f => f.KeyTime.TimeSpan))
            {
                var at = f.KeyTime.TimeSpan;
                if (time < at)
                {
                    double span = (at - previousTime).TotalMilliseconds;
                    return f.Interpolate(previousValue, span <= 0 ? 1 : (time - previousTime).TotalMilliseconds / span);
                }
                previousValue = f.ValueObject;
                previousTime = at;
            }
            return previousValue;
        }
    }

    public abstract class KeyFrame : DependencyObject
    {
        public static readonly DependencyProperty KeyTimeProperty = DependencyProperty.Register("KeyTime", typeof(KeyTime), typeof(KeyFrame), null);
        public KeyTime KeyTime { get { return (KeyTime)GetValue(KeyTimeProperty); } set { SetValue(KeyTimeProperty, value); } }
        internal abstract object ValueObject { get; }
        internal abstract object Interpolate(object from, double p);
    }

    public abstract class DoubleKeyFrame : KeyFrame
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(DoubleKeyFrame), null);
        public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        internal override object ValueObject { get { return Value; } }
        internal override object Interpolate(object from, double p) { double f = Convert.ToDouble(from); return f + (Value - f) * Shape(p); }
        internal virtual double Shape(double p) { return p; }
    }

    /// <summary>
    /// KeySpline is kept but ignored. This frame inherits the linear Shape, so it always moves in a
    /// straight line, while Silverlight follows the spline's Bézier curve, which is linear only for
    /// the default spline.
    /// </summary>
    public sealed class SplineDoubleKeyFrame : DoubleKeyFrame { public KeySpline KeySpline { get; set; } }
    public sealed class DiscreteDoubleKeyFrame : DoubleKeyFrame { internal override double Shape(double p) { return 0; } }

    [ContentProperty("KeyFrames")]
    public sealed class DoubleAnimationUsingKeyFrames : KeyFrameAnimation<DoubleKeyFrame>
    {
        public Collection<DoubleKeyFrame> KeyFrames { get { return Frames; } }
    }
}
