/*
 * Converts GDI+ bitmaps to WPF BitmapImage through PNG encoding, and saves a BitmapImage as a PNG
 * file.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace Constructor.Utilities
{
    public static class ImageExtensions
    {
        public static BitmapImage ConvertToSource(this System.Drawing.Bitmap bitmap)
        {
            var memory = new MemoryStream();
            bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
            // Save leaves the stream at its end; rewinding lets BitmapImage read the PNG from the
            // start.
            memory.Position = 0;

            var result = new BitmapImage();
            result.BeginInit();
            result.StreamSource = memory;
            result.EndInit();
            return result;
        }

        public static void Save(this BitmapImage image, string filePath) {
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            // FileMode.Create overwrites an existing file.
            using (var fileStream = new FileStream(filePath, FileMode.Create)) {
                encoder.Save(fileStream);
            }
        }
    }
}
