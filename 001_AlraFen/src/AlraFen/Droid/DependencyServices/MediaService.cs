using AlraFen.Interfaces;
using Android.Graphics;
using Java.IO;
using System.IO;


[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.DependencyServices.MediaService))]
namespace AlraFen.Droid.DependencyServices
{
	public class MediaService : IMediaService
	{
		/// <summary>
		/// Scales the longer side to the given maximum and the other side by the same ratio, then
		/// re-encodes as JPEG at quality 100.
		/// </summary>
		public byte[] ResizeImage(byte[] imageData, float width, float height)
		{
			// Load the bitmap
			BitmapFactory.Options options = new BitmapFactory.Options(); //create a new option for the bitmap factory
			options.InPurgeable = true; // inpurgeable is used to free up memory while required
			Bitmap originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length, options); //decode the bitmap

			float newHeight = 0;
			float newWidth = 0;

			var originalHeight = originalImage.Height;
			var originalWidth = originalImage.Width;

			if (originalHeight > originalWidth)
			{
				newHeight = height; // this is your max height
				// Example: 4000x3000 with width 1000 gives ratio 4, so 1000x750.
				float ratio = originalHeight / height;
				newWidth = originalWidth / ratio;
			}
			else
			{
				newWidth = width; // thié is you max width
				float ratio = originalWidth / width;
				newHeight = originalHeight / ratio;
			}

			//resize the bitmap
			originalImage = Bitmap.CreateScaledBitmap(originalImage, (int)newWidth, (int)newHeight, true);

			//save the resized image
			using (var stream = new System.IO.MemoryStream())
			{
				originalImage.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
				// The bitmap is recycled after compressing, as the bytes are already in the
				// stream.
				originalImage.Recycle();
				return stream.ToArray(); // return the resize byte array
			}
		}

		/// <summary>
		/// Fits the bitmap inside maxWidth x maxHeight keeping its aspect, growing small images and
		/// shrinking large ones one pixel per step.
		/// </summary>
		public Bitmap ResizeBitmapKeepAspect(Bitmap image, int maxWidth, int maxHeight)
		{

			int width = image.Width;
			int height = image.Height;
			// A square image counts as portrait.
			bool bitmapIsLandscape = width > height;

			float ratioBitmap;
			int finalWidth = 0, finalHeight = 0;

			if(bitmapIsLandscape)
			{
				// For landscape the ratio is width over height, always 1 or more.
				ratioBitmap = (float)width / (float)height;

				if (width == maxWidth)
				{//already the same width
					CheckForHeightAdjustmentAfterWidthIsEqual(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height); //width is the same, see if height is within max
				}
				else if(width > maxWidth)
				{ // bitmap width is larger than the constraint width
					ShrinkLandscapeUntilBothFit(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height);
				}
				else
				{ // bitmap width is smaller than the constraint width
					GrowLandscapeUntilBothFit(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height);
				}
			}
			else
			{//portrait is true

				// For portrait the ratio is height over width, so the width follows from height /
				// ratio.
				ratioBitmap = (float)height / (float)width;

				if(height == maxHeight)
				{//already the same height
					CheckForWidthAdjustmentAfterHeightIsEqual(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height);
				}
				else if(height > maxHeight)
				{// bitmap height is larger than the constraint height
					ShrinkPortraitUntilBothFit(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height);
				}
				else
				{ // bitmap height is smaller than the constraint height
					GrowPortraitUntilBothFit(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height);
				}
			}

			image = Bitmap.CreateScaledBitmap(image, finalWidth, finalHeight, true);

			return image;

		}

		public byte[] ResizeBitmapKeepAspect(byte[] imageData, int maxWidth, int maxHeight)
		{
			// Load the bitmap
			BitmapFactory.Options options = new BitmapFactory.Options(); //create a new option for the bitmap factory
			options.InPurgeable = true; // inpurgeable is used to free up memory while required
			Bitmap image = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length, options); //decode the bitmap
			image = ResizeBitmapKeepAspect(image, maxWidth, maxHeight);

			//save the resized image
			using (var stream = new System.IO.MemoryStream())
			{
				image.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
				image.Recycle();
				return stream.ToArray(); // return the resize byte array
			}
		}

		public void CheckForWidthAdjustmentAfterHeightIsEqual(ref int finalWidth, ref int finalHeight, int maxWidth, int maxHeight, float ratioBitmap, int width, int height)
		{
			if(width > maxWidth)
			{//need to shrink to fit
				ShrinkPortraitUntilBothFit(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height);
			}
			else
			{
				// Height already equals maxHeight and width fits, so the size is kept.
				finalHeight = maxHeight;
				finalWidth = width;
			}
		}

		public void CheckForHeightAdjustmentAfterWidthIsEqual(ref int finalWidth, ref int finalHeight, int maxWidth, int maxHeight, float ratioBitmap, int width, int height)
		{
			if(height > maxHeight)
			{//need to shrink to fit
				ShrinkLandscapeUntilBothFit(ref finalWidth, ref finalHeight, maxWidth, maxHeight, ratioBitmap, width, height);
			}
			else
			{
				finalWidth = maxWidth;
				finalHeight = height;
			}
		}


		public void ShrinkLandscapeUntilBothFit(ref int finalWidth, ref int finalHeight, int maxWidth, int maxHeight, float ratioBitmap, int width, int height)
		{//shrink landscape - ShrinkDownUntilBothFit
			// Steps width down one pixel at a time, recomputing height from the ratio, until both
			// fit; example: 1200x600 into 1000x400 ends at 800x400.
			for (; width > maxWidth || height > maxHeight; width--, height = (int)(width / ratioBitmap))
			{

			}

			finalHeight = height;
			finalWidth = width;
		}

		public void ShrinkPortraitUntilBothFit(ref int finalWidth, ref int finalHeight, int maxWidth, int maxHeight, float ratioBitmap, int width, int height)
		{ //shrink portrait - ShrinkDownUntilBothFit

			for (; width > maxWidth || height > maxHeight; height--, width = (int)(height / ratioBitmap))
			{

			}

			finalHeight = height;
			finalWidth = width;
		}

		public void GrowLandscapeUntilBothFit(ref int finalWidth, ref int finalHeight, int maxWidth, int maxHeight, float ratioBitmap, int width, int height)
		{ //grow landscape - GrowUpUntilBothFit
			// Stops as soon as either side reaches its maximum, so the result never exceeds either
			// bound.
			for (; width < maxWidth && height < maxHeight; width++, height = (int)(width / ratioBitmap))
			{

			}

			finalHeight = height;
			finalWidth = width;
		}

		public void GrowPortraitUntilBothFit(ref int finalWidth, ref int finalHeight, int maxWidth, int maxHeight, float ratioBitmap, int width, int height)
		{
			for (; width < maxWidth && height < maxHeight; height++, width = (int)(height / ratioBitmap))
			{

			}

			finalHeight = height;
			finalWidth = width;
		}

		public BitmapFactory.Options GetImageSizeFromStream(Stream stream)
		{
			BitmapFactory.Options bmpFactoryOptions = new BitmapFactory.Options();
			// Only reads the dimensions into OutWidth and OutHeight; no pixel data is decoded.
			bmpFactoryOptions.InJustDecodeBounds = true;
			BitmapFactory.DecodeStream(stream, null, bmpFactoryOptions);
			return bmpFactoryOptions;
		}

		public BitmapFactory.Options GetImageSizeFromPath(string stringPath)
		{
			BitmapFactory.Options bmpFactoryOptions = new BitmapFactory.Options();
			bmpFactoryOptions.InJustDecodeBounds = true;
			BitmapFactory.DecodeFile(stringPath, bmpFactoryOptions);
			return bmpFactoryOptions;
		}
	}
}
