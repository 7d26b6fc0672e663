// Stand-in of Plugin.Media (CrossMedia and its Abstractions): the stand-in phone's gallery. A pick returns
// the file that the device's `gallery FILE` command chose, once, or null (the user cancelled).
// Not the real library.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public class CrossMedia
    {
        public static CrossMedia Current { get; } = new CrossMedia();

        /// <summary>The stand-in device's hook: the file the gallery returns on the next pick.</summary>
        public static string NextPickedFile { get; set; }

        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var file = NextPickedFile;
            NextPickedFile = null;
            return Task.FromResult(file == null ? null : new MediaFile(file));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { MaxWidthHeight }

    public class PickMediaOptions
    {
        public int? MaxWidthHeight { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path) => Path = path;
        public string Path { get; }
        public Stream GetStreamWithImageRotatedForExternalStorage() => File.OpenRead(Path);
    }

    public class MediaPermissionException : Exception
    {
    }
}
