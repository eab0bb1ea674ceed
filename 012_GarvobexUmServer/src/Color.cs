namespace Garvobex.Um.Server
{
    /// <summary>
    /// An RGB colour as it travels in responses, each channel 0 to 255.
    /// </summary>
    public class Color
    {
        public static Color Red => new Color(255, 0, 0);
        public static Color Green => new Color(0, 255, 0);
        public static Color Yellow => new Color(255, 255, 0);

        public Color(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }

        public int R { get; }
        public int G { get; }
        public int B { get; }
    }
}
