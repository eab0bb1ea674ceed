/*
 * Immutable result that holds the average pull length and the average pull-length efficiency in
 * percent, as built by PullLengthCalculator.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class PullLength
    {
        public double AveragePullLength { get; }
        public double PercentageAveragePullLengthEfficiency { get; }

        public PullLength(double averagePullLength, double percentageAveragePullLengthEfficiency)
        {
            AveragePullLength = averagePullLength;
            PercentageAveragePullLengthEfficiency = percentageAveragePullLengthEfficiency;
        }
    }
}
