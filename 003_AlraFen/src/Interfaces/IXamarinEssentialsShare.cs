/*
 * Share contract for the app store listing and for blog posts given as a Xamarin.Essentials
 * ShareTextRequest.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace AlraFen.Interfaces
{
    public interface IXamarinEssentialsShare
    {
        Task ShareAppStoreListing();
        Task ShareBlogPost(ShareTextRequest shareRequest);
    }
}
