namespace Constructor.ImageTools
{
    /// <summary>
    /// How an image is changed on import: its size, colour and the suffix its file name gets.
    /// </summary>
    public class ImageEffect
    {
        public string FileSuffix { get; set; }

        /// <summary>
        /// The hue, in degrees, the whole image is coloured with; null keeps the colours.
        /// </summary>
        public int? HueFill { get; set; }

        public string Label { get; set; }

        public bool RemoveSaturation { get; set; }

        /// <summary>
        /// The width and height in pixels; 0 keeps the size.
        /// </summary>
        public int Size { get; set; }
    }
}
