namespace Constructor.ImageTools
{
    /// <summary>
    /// An image file named "&lt;name&gt; &lt;instance key in hex&gt;.png", offered as an image
    /// property value.
    /// </summary>
    public class ImageSelectorItem
    {
        public string InstanceKey { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// The image's resource key with its name as comment, for example
        /// "2f7d0004:00000000:30f0846c783606f9 &lt;&lt;&lt;missing_image".
        /// </summary>
        public string Value => $"2f7d0004:00000000:{InstanceKey} <<<{Name}";

        /// <summary>
        /// Splits the file name at its last space into name and key.
        /// </summary>
        public static ImageSelectorItem CreateFromPath(string path)
        {
            string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            int split = fileName.LastIndexOf(' ');
            return new ImageSelectorItem
            {
                Path = path,
                Name = split < 0 ? fileName : fileName.Substring(0, split),
                InstanceKey = split < 0 ? null : fileName.Substring(split + 1)
            };
        }
    }
}
