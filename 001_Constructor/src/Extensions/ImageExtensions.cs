/*
 * Converts a GDI+ bitmap into a WPF BitmapImage by round-tripping it through PNG bytes in memory,
 * and saves a BitmapImage to a file as PNG.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace Constructor.Extensions
{
	public static class ImageExtensions
	{
		public static BitmapImage ConvertToSource(this System.Drawing.Bitmap bitmap)
		{
			var ms = new MemoryStream();
			bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
			// Rewinds the stream so BitmapImage decodes from the start, not from the end left by
			// Save.
			ms.Position = 0;

			var image = new BitmapImage();

			image.BeginInit();
			image.StreamSource = ms;
			image.EndInit();

			return image;
		}

		public static void Save(this BitmapImage image, string filePath)
		{
			var encoder = new PngBitmapEncoder();

			encoder.Frames.Add(BitmapFrame.Create(image));

			using (var filestream = new FileStream(filePath, FileMode.Create)) encoder.Save(filestream);
		}
	}
}
