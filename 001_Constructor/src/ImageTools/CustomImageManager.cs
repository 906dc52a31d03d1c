using System;
using System.Drawing;
using System.IO;
using Constructor.Projects;
using Constructor.Utilities;

namespace Constructor.ImageTools
{
    /// <summary>
    /// Keeps the images a user imports into the project's custom image folder.
    /// </summary>
    public static class CustomImageManager
    {
        /// <summary>
        /// The sub-folder of the project folder that holds the custom images.
        /// </summary>
        public static string CustomImagesDirectory => "CustomImages";

        /// <summary>
        /// Deletes a custom image; its instance key lives only in its file name, so it goes with
        /// the file.
        /// </summary>
        public static void DeleteImage(string path, string instanceKey) => File.Delete(path);

        /// <summary>
        /// Copies a PNG into the custom image folder with the effect applied, under a key made from
        /// the project and the image's name. Returns the new file's path, or null when there is no
        /// file to import.
        /// </summary>
        public static string ImportImage(string path, ImageEffect effect)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            string name = ImageSelectorItem.CreateFromPath(path).Name + effect.FileSuffix;
            string directory = Project.GetDirectoryName(Project.I.Header.Id, CustomImagesDirectory);
            string target = Path.Combine(directory, $"{name} {FNVHasher.FNV64(Project.I.Header.Id + "/" + name):x16}.png");
            using (var source = new Bitmap(path))
            using (var image = effect.Size > 0 ? new Bitmap(source, effect.Size, effect.Size) : new Bitmap(source))
            {
                if (effect.HueFill != null || effect.RemoveSaturation)
                {
                    for (int x = 0; x < image.Width; x++)
                        for (int y = 0; y < image.Height; y++)
                            image.SetPixel(x, y, Recolor(image.GetPixel(x, y), effect));
                }
                image.ConvertToSource().Save(target);
            }
            return target;
        }

        /// <summary>
        /// Keeps the pixel's lightness: grey without saturation, else fully saturated in the
        /// effect's hue.
        /// </summary>
        private static Color Recolor(Color color, ImageEffect effect)
        {
            double lightness = color.GetBrightness();
            double chroma = effect.RemoveSaturation ? 0 : 1 - Math.Abs(2 * lightness - 1);
            double hue = (effect.HueFill ?? 0) / 60.0;
            double second = chroma * (1 - Math.Abs(hue % 2 - 1));
            double match = lightness - chroma / 2;
            (double r, double g, double b) = hue < 1 ? (chroma, second, 0.0) : hue < 2 ? (second, chroma, 0.0)
                : hue < 3 ? (0.0, chroma, second) : hue < 4 ? (0.0, second, chroma)
                : hue < 5 ? (second, 0.0, chroma) : (chroma, 0.0, second);
            return Color.FromArgb(color.A, (int)Math.Round((r + match) * 255), (int)Math.Round((g + match) * 255), (int)Math.Round((b + match) * 255));
        }
    }
}
