// Stand-in of Silverlight's MediaElement: it opens the file its Source names, takes the duration from the file with
// the TagLibSharp package, moves through its states, and advances its position on the dispatcher's virtual clock,
// raising MarkerReached for the markers it holds and MediaEnded at the end. Nothing is decoded or played aloud.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows.Media
{
    public enum MediaElementState { Closed, Opening, Buffering, Playing, Paused, Stopped, Individualizing, AcquiringLicense }

    public class TimelineMarker : DependencyObject
    {
        public TimeSpan Time { get; set; }
        public string Text { get; set; }
        public string Type { get; set; }
    }

    public sealed class TimelineMarkerCollection : Collection<TimelineMarker> { }

    public class TimelineMarkerRoutedEventArgs : RoutedEventArgs
    {
        public TimelineMarker Marker { get; internal set; }
    }

    public delegate void TimelineMarkerRoutedEventHandler(object sender, TimelineMarkerRoutedEventArgs e);
}

namespace System.Windows.Controls
{
    public sealed class MediaElement : FrameworkElement, IClock
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(Uri), typeof(MediaElement), new PropertyMetadata((d, e) => ((MediaElement)d).Open()));
        private MediaElementState state = MediaElementState.Closed;
        private TimeSpan position;
        private TimeSpan lastTick;
        private bool opened;
        private bool playWhenOpened;
        private static readonly Guid MarkerObject = new Guid("F487CD01-A951-11CF-8EE6-00C00C205365");

        public MediaElement() { AutoPlay = true; Volume = 0.5; Markers = new TimelineMarkerCollection(); }

        public Uri Source { get { return (Uri)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
        public bool AutoPlay { get; set; }
        public double Volume { get; set; }
        public bool IsMuted { get; set; }
        /// <summary>
        /// Stretch is a plain property here that starts at default(Stretch), while Silverlight's
        /// MediaElement starts at Uniform.
        /// </summary>
        public Stretch Stretch { get; set; }
        public Duration NaturalDuration { get; private set; }
        public MediaElementState CurrentState { get { return state; } }
        public TimelineMarkerCollection Markers { get; private set; }
        public int NaturalVideoWidth { get; private set; }
        public int NaturalVideoHeight { get; private set; }

        public TimeSpan Position
        {
            get { return position; }
            set
            {
                if (!opened) return;
                position = value < TimeSpan.Zero ? TimeSpan.Zero : value > End ? End : value;
            }
        }

        public event RoutedEventHandler MediaOpened;
        public event RoutedEventHandler MediaEnded;
        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;
        public event RoutedEventHandler CurrentStateChanged;
        public event TimelineMarkerRoutedEventHandler MarkerReached;

        private TimeSpan End { get { return NaturalDuration.HasTimeSpan ? NaturalDuration.TimeSpan : TimeSpan.Zero; } }

        private void SetState(MediaElementState s)
        {
            if (state == s) return;
            state = s;
            if (s == MediaElementState.Playing) { lastTick = Dispatcher.Now; Dispatcher.Current.Start(this); }
            else Dispatcher.Current.Stop(this);
            Dispatcher.BeginInvoke(new Action(() => { if (CurrentStateChanged != null) CurrentStateChanged(this, new RoutedEventArgs { OriginalSource = this }); }));
        }

        // Opens the Source a moment later, as the browser would: MediaOpened, then playing if AutoPlay or Play asked.
        private void Open()
        {
            opened = false;
            position = TimeSpan.Zero;
            NaturalDuration = Duration.Automatic;
            Markers.Clear();
            var source = Source;
            if (source == null) { SetState(MediaElementState.Closed); return; }
            SetState(MediaElementState.Opening);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (Source != source) return;
                try
                {
                    // Only an absolute file URI opens in this stub; a relative or http source,
                    // which Silverlight's MediaElement loads from the web, ends here in
                    // MediaFailed.
                    if (!source.IsAbsoluteUri || !source.IsFile) throw new IO.FileNotFoundException(source.OriginalString);
                    using (var file = TagLib.File.Create(source.LocalPath))
                    {
                        NaturalDuration = new Duration(file.Properties.Duration);
                        NaturalVideoWidth = file.Properties.VideoWidth;
                        NaturalVideoHeight = file.Properties.VideoHeight;
                        if (file is TagLib.Asf.File) ReadMarkers((TagLib.Asf.File)file);
                    }
                }
                catch (Exception ex)
                {
                    SetState(MediaElementState.Closed);
                    if (MediaFailed != null) MediaFailed(this, new ExceptionRoutedEventArgs { ErrorException = ex });
                    return;
                }
                opened = true;
                if (MediaOpened != null) MediaOpened(this, new RoutedEventArgs { OriginalSource = this });
                SetState(AutoPlay || playWhenOpened ? MediaElementState.Playing : MediaElementState.Stopped);
                playWhenOpened = false;
            }));
        }

        // A WMV holds its markers in its header, in the ASF Marker Object; their times there include the preroll.
        private void ReadMarkers(TagLib.Asf.File file)
        {
            file.Mode = TagLib.File.AccessMode.Read;
            TagLib.Asf.HeaderObject header = new TagLib.Asf.HeaderObject(file, 0);
            TimeSpan preroll = TimeSpan.FromMilliseconds(header.Children.OfType<TagLib.Asf.FilePropertiesObject>().First().Preroll);
            foreach (TagLib.Asf.UnknownObject marker in header.Children.OfType<TagLib.Asf.UnknownObject>().Where(o => o.Guid == MarkerObject))
            {
                byte[] data = marker.Data.Data;
                int at = 24 + BitConverter.ToUInt16(data, 22);
                for (uint i = BitConverter.ToUInt32(data, 16); i > 0; i--)
                {
                    int chars = (int)BitConverter.ToUInt32(data, at + 26);
                    string text = Text.Encoding.Unicode.GetString(data, at + 30, chars * 2).TrimEnd('\0');
                    Markers.Add(new TimelineMarker { Time = TimeSpan.FromTicks((long)BitConverter.ToUInt64(data, at + 8)) - preroll, Text = text });
                    at += 30 + chars * 2;
                }
            }
        }

        public void Play()
        {
            if (Source == null) return;
            if (!opened) { playWhenOpened = true; return; }
            SetState(MediaElementState.Playing);
        }

        public void Pause()
        {
            if (!opened) { playWhenOpened = false; return; }
            SetState(MediaElementState.Paused);
        }

        public void Stop()
        {
            if (!opened) { playWhenOpened = false; return; }
            position = TimeSpan.Zero;
            SetState(MediaElementState.Stopped);
        }

        void IClock.Tick(TimeSpan now)
        {
            var from = position;
            position += now - lastTick;
            lastTick = now;
            if (position >= End) position = End;
            foreach (var m in Markers)
                if (m.Time > from && m.Time <= position && MarkerReached != null)
                    MarkerReached(this, new TimelineMarkerRoutedEventArgs { Marker = m, OriginalSource = this });
            if (position < End) return;
            SetState(MediaElementState.Paused);
            if (MediaEnded != null) MediaEnded(this, new RoutedEventArgs { OriginalSource = this });
        }
    }
}
