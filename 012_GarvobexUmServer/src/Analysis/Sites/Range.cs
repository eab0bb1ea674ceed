namespace Garvobex.Um.Server.Analysis.Sites
{
    /// <summary>
    /// An inclusive pair of bounds. The constructor does not check that Min is at most Max.
    /// </summary>
    public class Range
    {
        public Range(double min, double max)
        {
            Min = min;
            Max = max;
        }
        public double Min { get; }
        public double Max { get; }
    }
}
