/*
 * Calculates a PullLength for a whole tunnel.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public interface IPullLengthCalculator
    {
        PullLength Calculate(Tunnel tunnel);
    }
}
