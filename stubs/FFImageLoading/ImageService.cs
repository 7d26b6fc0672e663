// Stand-in of FFImageLoading's image cache. The app shows its images with plain Forms images, so this
// cache holds nothing; clearing it is written to the device log. Not the real library.
using System.Threading.Tasks;
using FFImageLoading.Cache;
using StandIn;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Task InvalidateCacheAsync(CacheType cacheType)
        {
            Phone.Log("image cache cleared: " + cacheType);
            return Task.CompletedTask;
        }
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, All }
}

// The app's code only imports these two namespaces; each holds one public type so that the imports resolve.
namespace FFImageLoading.Forms
{
    public static class ImportedOnly { }
}

namespace FFImageLoading.Work
{
    public static class ImportedOnly { }
}
