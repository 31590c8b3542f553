// Stand-in of Silverlight's bitmaps (System.Windows.Media.Imaging): a BitmapImage opens the file or packed resource
// its URI names and takes its pixel size from the picture, read with the TagLibSharp package.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
        public int PixelWidth { get; internal set; }
        public int PixelHeight { get; internal set; }
    }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage() { }
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
        public event EventHandler<RoutedEventArgs> ImageOpened;
        internal bool Opened;
        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed;

        // Opens the picture: true when it could be read.
        internal bool Load()
        {
            try
            {
                TagLib.File file;
                if (UriSource.IsAbsoluteUri && UriSource.IsFile)
                    file = TagLib.File.Create(UriSource.LocalPath);
                else
                {
                    var s = Application.ReadResource(null, UriSource);
                    if (s == null) throw new FileNotFoundException(UriSource.OriginalString);
                    var ms = new MemoryStream();
                    s.CopyTo(ms);
                    ms.Position = 0;
                    file = TagLib.File.Create(new StreamAbstraction(UriSource.OriginalString, ms));
                }
                PixelWidth = file.Properties.PhotoWidth;
                PixelHeight = file.Properties.PhotoHeight;
                Opened = true;
                if (ImageOpened != null) ImageOpened(this, new RoutedEventArgs { OriginalSource = this });
                return true;
            }
            catch (Exception ex)
            {
                if (ImageFailed != null) ImageFailed(this, new ExceptionRoutedEventArgs { ErrorException = ex });
                return false;
            }
        }

        private sealed class StreamAbstraction : TagLib.File.IFileAbstraction
        {
            public StreamAbstraction(string name, Stream stream) { Name = name; ReadStream = stream; }
            public string Name { get; private set; }
            public Stream ReadStream { get; private set; }
            public Stream WriteStream { get { return ReadStream; } }
            public void CloseStream(Stream stream) { }
        }
    }
}
