/*
 * Image resizing over encoded byte arrays, either to an exact width and height or within bounds
 * keeping aspect ratio.
 */
namespace AlraFen.Interfaces
{
    public interface IMediaService
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
        byte[] ResizeBitmapKeepAspect(byte[] imageData, int maxWidth, int maxHeight);
    }
}
